/*
 * Exposes Tecnici rows read from the API_TECNICI view through the Tecnici set.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Valrano_dbcontext
{
    public class VALRANO_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }
        public VALRANO_TECNICIDbContext(DbContextOptions<VALRANO_TECNICIDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // BELRITRO_TECNICIDbContext maps the same view, and each context has its own tracker.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}
