/*
 * Exposes Sto_Imp rows read from the API_STO_IMP view through StoImp.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_STO_IMP_DbContext : DbContext
    {
        public DbSet<Sto_Imp> StoImp { get; set; }
        public OBVOVIK_STO_IMP_DbContext(DbContextOptions<OBVOVIK_STO_IMP_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations leave API_STO_IMP untouched, so the view must already exist.
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");
        }
    }
}
