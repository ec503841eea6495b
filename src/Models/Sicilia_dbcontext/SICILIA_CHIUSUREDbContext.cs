/*
 * Reads Chiusure from the API_CHIUSURE view through its own options type, so it can point at a
 * different database than SECURITY_CHIUSURE_DbContext.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CHIUSUREDbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }

        public SICILIA_CHIUSUREDbContext(DbContextOptions<SICILIA_CHIUSUREDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create this view.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }
}
