/*
 * Reads Sto_Rapp entities from the API_STO_RAPP view through StoRapp. ToView keeps migrations from
 * creating or changing this view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }

        public VELRIDOR_STO_RAPPDbContext(
            DbContextOptions<VELRIDOR_STO_RAPPDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");


        }

    }
}
