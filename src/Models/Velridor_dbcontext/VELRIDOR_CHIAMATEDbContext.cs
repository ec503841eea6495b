/*
 * Exposes Chiamate entities from the API_CHIAMATE view through Chiamate. With ToView, EF Core
 * migrations neither create nor change that view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }

        public VELRIDOR_CHIAMATEDbContext(
            DbContextOptions<VELRIDOR_CHIAMATEDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");

        }

    }
}
