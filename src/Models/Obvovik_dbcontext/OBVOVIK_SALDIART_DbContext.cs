/*
 * Exposes Saldiart rows read from the API_SALDIART_PREZZI view through Saldi.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_SALDIART_DbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }
        public OBVOVIK_SALDIART_DbContext(DbContextOptions<OBVOVIK_SALDIART_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // BELRITRO_SALDIARTDbContext maps the same view, and the two contexts track entities
            // separately.
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");
        }
    }
}
