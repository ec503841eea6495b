/*
 * Reads Anag entities from the API_CLIENTI view through Clienti. With ToView, the view stays
 * outside anything EF Core migrations generate.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CLIENTI_DbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }

        public SECURITY_CLIENTI_DbContext(
            DbContextOptions<SECURITY_CLIENTI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");


        }

    }
}
