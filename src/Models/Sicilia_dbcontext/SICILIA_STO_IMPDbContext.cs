/*
 * Reads Sto_Imp entities from the API_STO_IMP view, using the options passed to the constructor.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_STO_IMPDbContext : DbContext
    {
        public DbSet<Sto_Imp> StoImp { get; set; }

        public SICILIA_STO_IMPDbContext(DbContextOptions<SICILIA_STO_IMPDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view is outside migrations and must exist beforehand.
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");
        }
    }
}
