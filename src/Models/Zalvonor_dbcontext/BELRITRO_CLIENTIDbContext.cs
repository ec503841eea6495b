/*
 * Reads the API_CLIENTI view as Anag entities through Clienti; VT_CONTI_DbContext maps the same
 * view name with its own AnagVT entity.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_CLIENTIDbContext : DbContext
    {
        public BELRITRO_CLIENTIDbContext(DbContextOptions<BELRITRO_CLIENTIDbContext> options) : base(options)
        {
        }

        public DbSet<Anag> Clienti { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }
}
