/*
 * Reads Chiusure entities from the API_CHIUSURE view using the typed options;
 * SICILIA_CHIUSUREDbContext maps the same view name.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CHIUSURE_DbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }

        public SECURITY_CHIUSURE_DbContext(DbContextOptions<SECURITY_CHIUSURE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView keeps this view out of migrations, so it has to exist already.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }
}
