/*
 * Exposes Sto_Imp rows read from the API_STO_IMP view through StoImp.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_STO_IMPDbContext : DbContext
    {
        public DbSet<Sto_Imp> StoImp { get; set; }
        public BELRITRO_STO_IMPDbContext(DbContextOptions<BELRITRO_STO_IMPDbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // As a view mapping, migrations neither create nor change API_STO_IMP.
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");
        }
    }
}
