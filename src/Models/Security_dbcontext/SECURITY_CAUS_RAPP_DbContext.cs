/*
 * Reads Caus_Rapp records through the API_CAUS_RAPP view; SICILIA_CAUS_RAPPDbContext maps the same
 * view and differs only in the options it receives.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CAUS_RAPP_DbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }

        public SECURITY_CAUS_RAPP_DbContext(DbContextOptions<SECURITY_CAUS_RAPP_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations leave this view untouched, so it must already exist in the target
            // database.
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }
}
