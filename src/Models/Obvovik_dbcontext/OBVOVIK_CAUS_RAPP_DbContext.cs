/*
 * Exposes Caus_Rapp rows read from the API_CAUS_RAPP view through Causali.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CAUS_RAPP_DbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }
        public OBVOVIK_CAUS_RAPP_DbContext(DbContextOptions<OBVOVIK_CAUS_RAPP_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Mapped as a view, so migrations leave API_CAUS_RAPP untouched and it must already
            // exist.
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }

    }
}
