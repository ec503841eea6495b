/*
 * Reads Chiusure entities from the API_CHIUSURE view through Chiusure. Mapped with ToView, the
 * view is excluded from migrations.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_CHIUSUREDbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }

        public VELRIDOR_CHIUSUREDbContext(
            DbContextOptions<VELRIDOR_CHIUSUREDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");

        }

    }
}
