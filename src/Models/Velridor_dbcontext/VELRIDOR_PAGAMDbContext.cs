/*
 * Exposes Pagam entities from the API_PAGAMENTI view through Pagamenti. ToView means migrations
 * neither build nor modify this view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }

        public VELRIDOR_PAGAMDbContext(
            DbContextOptions<VELRIDOR_PAGAMDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");

        }

    }
}
