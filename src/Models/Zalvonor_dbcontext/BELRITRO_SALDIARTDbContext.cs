/*
 * Exposes Saldiart rows read from the API_SALDIART_PREZZI view through Saldi.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_SALDIARTDbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }
        public BELRITRO_SALDIARTDbContext(DbContextOptions<BELRITRO_SALDIARTDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations skip this view, so API_SALDIART_PREZZI must already exist in the
            // database.
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");
        }
    }
}
