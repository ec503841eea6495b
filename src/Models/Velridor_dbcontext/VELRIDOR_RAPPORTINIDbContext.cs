/*
 * Reads Rapportino entities from the API_RAPPORTINI view through rapp. Mapped with ToView, the
 * view is never created or altered by EF Core migrations.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }

        public VELRIDOR_RAPPORTINIDbContext(
            DbContextOptions<VELRIDOR_RAPPORTINIDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");

        }

    }
}
