using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_SOSTITUZIONI_DbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }
        public BELRITRO_SOSTITUZIONI_DbContext(DbContextOptions<BELRITRO_SOSTITUZIONI_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // This reads the same API_SOSTITUZIONI view as BELRITRO_SOSTITUZIONIDbcontext; each
            // context keeps its own change tracker and cache of instances.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
