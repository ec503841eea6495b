/*
 * Exposes Anag entities from the API_CLIENTI view through Clienti. It configures the same view as
 * SECURITY_CLIENTI_DbContext but takes separate typed options.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_CLIENTIDbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }

        public VELRIDOR_CLIENTIDbContext(
            DbContextOptions<VELRIDOR_CLIENTIDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");

        }

    }
}
