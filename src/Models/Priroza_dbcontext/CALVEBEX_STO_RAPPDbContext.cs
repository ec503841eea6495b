/*
 * Reads Sto_Rapp rows from the API_STO_RAPP view through StoRapp. DISCO_STO_RAPPDbContext reads
 * the same entity from a view with the same name under its own typed options.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Priroza_dbcontext
{
    public class CALVEBEX_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }

        public CALVEBEX_STO_RAPPDbContext(DbContextOptions<CALVEBEX_STO_RAPPDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP"); // Nome della vista nel database
        }
    }
}
