using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CHIAMATA_SERIALE_DbContext : DbContext
    {
        public DbSet<ChiamataSeriale> Seriali { get; set; }
        public OBVOVIK_CHIAMATA_SERIALE_DbContext(DbContextOptions<OBVOVIK_CHIAMATA_SERIALE_DbContext> options)
          : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamataSeriale>().ToTable("OBVOVIK2PINUMCHI");
            // piditta alone is the key, so at most one row per piditta can be tracked, and updates
            // to OBVOVIK2PINUMCHI match rows on it.
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new {
                table.piditta
            });
        }
    }
}
