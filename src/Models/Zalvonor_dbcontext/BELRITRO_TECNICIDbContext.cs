/*
 * Exposes Tecnici rows read from the API_TECNICI view through the Tecnici set.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }
        public BELRITRO_TECNICIDbContext(DbContextOptions<BELRITRO_TECNICIDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // VALRANO_TECNICIDbContext maps the same view, and each context has its own tracker.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}
