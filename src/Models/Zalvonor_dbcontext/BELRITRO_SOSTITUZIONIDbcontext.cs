/*
 * Exposes Sostituzione rows read from the API_SOSTITUZIONI view through Sost.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_SOSTITUZIONIDbcontext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }
        public BELRITRO_SOSTITUZIONIDbcontext(DbContextOptions<BELRITRO_SOSTITUZIONIDbcontext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // BELRITRO_SOSTITUZIONI_DbContext maps the same view to the same entity type, and
            // their change trackers are separate.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
