/*
 * Exposes Rapportino rows read from the API_RAPPORTINI view through rapp.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_RAPPORTINI_DbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }
        public OBVOVIK_RAPPORTINI_DbContext(DbContextOptions<OBVOVIK_RAPPORTINI_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations skip this view, and any key for Rapportino comes from the type itself.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");
        }

    }
}
