/*
 * Reads the API_CAUS_RAPP view as Caus_Rapp entities through Causali; no key is configured here,
 * and migrations do not create or change the view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_CAUS_RAPP_DbContext : DbContext
    {
        public BELRITRO_CAUS_RAPP_DbContext(DbContextOptions<BELRITRO_CAUS_RAPP_DbContext> options) : base(options)
        {
        }

        public DbSet<Caus_Rapp> Causali { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }
}
