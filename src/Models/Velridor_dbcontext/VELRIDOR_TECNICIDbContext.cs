/*
 * Exposes Tecnici entities from the API_TECNICI view through Tecnici. With ToView, the view stays
 * outside anything EF Core migrations build.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public VELRIDOR_TECNICIDbContext(
            DbContextOptions<VELRIDOR_TECNICIDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }

    }
}
