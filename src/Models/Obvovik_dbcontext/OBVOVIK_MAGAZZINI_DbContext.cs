using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_MAGAZZINI_DbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; }
        public OBVOVIK_MAGAZZINI_DbContext(DbContextOptions<OBVOVIK_MAGAZZINI_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("OBVOVIK2MAGAZZIN");
            // mgcodmag alone is the key, so each store code matches one row, and updates to
            // OBVOVIK2MAGAZZIN are matched on it.
            modelBuilder.Entity<Magazzini>().HasKey(table => new {
                table.mgcodmag
            });
        }
    }
}
