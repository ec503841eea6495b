/*
 * Reads Caus_Rapp entities from the API_CAUS_RAPP view through Causali, using its own typed
 * options. The same view mapping appears in DORLELIO_CAUS_RAPP_DbContext.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_CAUS_RAPPDbcontext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }

        public VELRIDOR_CAUS_RAPPDbcontext(
            DbContextOptions<VELRIDOR_CAUS_RAPPDbcontext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");


        }

    }
}
