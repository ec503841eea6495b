/*
 * Reads Sto_Rapp entities from the API_STO_RAPP view through StoRapp. Because it is mapped with
 * ToView, migrations leave that view unchanged.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }

        public SECURITY_STO_RAPPDbContext(
            DbContextOptions<SECURITY_STO_RAPPDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");


        }

    }
}
