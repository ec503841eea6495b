using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CPWARN_DbContext : DbContext
    {
        public DbSet<Prog2> Progressivi { get; set; }
        public OBVOVIK_CPWARN_DbContext(DbContextOptions<OBVOVIK_CPWARN_DbContext> options)
          : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            // This maps cpwarn with the same key as OBVOVIK_CHIAMATA_PROG_DbContext; the two
            // contexts track changes separately, so neither sees the other's pending edits.
            modelBuilder.Entity<Prog2>().HasKey(table => new {
                table.tablecode,
                table.warncode
            });
        }
    }
}
