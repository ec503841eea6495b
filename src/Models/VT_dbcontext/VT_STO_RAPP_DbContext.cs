/*
 * Reads the API_STO_RAPP view as Sto_Rapp entities through StoRapp; no key or column mapping is
 * configured here, and migrations leave the view alone.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_STO_RAPP_DbContext : DbContext
    {
        public VT_STO_RAPP_DbContext(DbContextOptions<VT_STO_RAPP_DbContext> options) : base(options)
        {
        }

        public DbSet<Sto_Rapp> StoRapp { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");

        }
    }
}
