using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Context over the API_STO_RAPP view for report history. Sto_Rapp is shared with the Priroza
    /// context.
    /// </summary>
    public class DISCO_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }

        public DISCO_STO_RAPPDbContext(DbContextOptions<DISCO_STO_RAPPDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view name is matched exactly. Both companies' views must keep the same columns.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP"); // Nome della vista nel database
        }
    }
}
