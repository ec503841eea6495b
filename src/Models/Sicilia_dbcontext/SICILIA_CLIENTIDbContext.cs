/*
 * Exposes Anag entities, as the Clienti set, from the API_CLIENTI view of whichever database the
 * typed options select.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CLIENTIDbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }

        public SICILIA_CLIENTIDbContext(DbContextOptions<SICILIA_CLIENTIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView leaves this view out of migrations, so it must exist beforehand.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }
}
