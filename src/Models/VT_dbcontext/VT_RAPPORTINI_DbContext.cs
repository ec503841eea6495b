/*
 * Reads the API_RAPPORTINI view as Rapportino entities through Rapportini;
 * BELRITRO_RAPPORTINIDbContext maps the same entity and view name as rapp.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_RAPPORTINI_DbContext : DbContext
    {
        public VT_RAPPORTINI_DbContext(DbContextOptions<VT_RAPPORTINI_DbContext> options) : base(options)
        {
        }

        public DbSet<Rapportino> Rapportini { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");
        }
    }
}
