/*
 * Exposes Sto_Imp entities from the API_STO_IMP view through StoImp. ToView keeps the view out of
 * anything EF Core migrations generate.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext   
{
    public class SECURITY_STO_IMP_DbContext : DbContext
    {
        public DbSet<Sto_Imp> StoImp { get; set; }

        public SECURITY_STO_IMP_DbContext(
            DbContextOptions<SECURITY_STO_IMP_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");


        }

    }
}
