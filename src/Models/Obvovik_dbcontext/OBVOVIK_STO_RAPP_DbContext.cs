/*
 * Exposes Sto_Rapp rows read from the API_STO_RAPP view through StoRapp.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_STO_RAPP_DbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public OBVOVIK_STO_RAPP_DbContext(DbContextOptions<OBVOVIK_STO_RAPP_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations leave API_STO_RAPP untouched, so the view must already exist.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }
}
