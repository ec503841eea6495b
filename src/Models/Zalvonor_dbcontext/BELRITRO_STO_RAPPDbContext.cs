/*
 * Exposes Sto_Rapp rows read from the API_STO_RAPP view through StoRapp.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public BELRITRO_STO_RAPPDbContext(DbContextOptions<BELRITRO_STO_RAPPDbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // As a view mapping, migrations neither create nor change API_STO_RAPP.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }
}
