/*
 * Reads Sto_Rapp entities from the API_STO_RAPP view, with the provider and connection taken from
 * the typed options.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }

        public SICILIA_STO_RAPPDbContext(DbContextOptions<SICILIA_STO_RAPPDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations neither create nor alter this view.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }
}
