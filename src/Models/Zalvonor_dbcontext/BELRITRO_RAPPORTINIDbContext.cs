/*
 * Reads the API_RAPPORTINI view as Rapportino entities through rapp, matching the entity and view
 * name used by the Rapportini set in VT_RAPPORTINI_DbContext.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_RAPPORTINIDbContext : DbContext
    {
        public BELRITRO_RAPPORTINIDbContext(DbContextOptions<BELRITRO_RAPPORTINIDbContext> options) : base(options)
        {
        }

        public DbSet<Rapportino> rapp { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");
        }
    }
}
