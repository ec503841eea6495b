/*
 * Uses the same mapping as SECURITY_CAUS_RAPP_DbContext, Caus_Rapp over API_CAUS_RAPP, but is
 * bound to its own options type, so it can target a different database.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CAUS_RAPPDbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }

        public SICILIA_CAUS_RAPPDbContext(DbContextOptions<SICILIA_CAUS_RAPPDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create this view.
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }
}
