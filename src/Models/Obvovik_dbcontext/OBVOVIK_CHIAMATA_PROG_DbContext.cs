/*
 * Maps Prog rows to the cpwarn table through Progressivi, keyed on tablecode plus warncode.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CHIAMATA_PROG_DbContext : DbContext
    {
        public DbSet<Prog> Progressivi { get; set; }
        public OBVOVIK_CHIAMATA_PROG_DbContext(DbContextOptions<OBVOVIK_CHIAMATA_PROG_DbContext> options)
          : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Two rows may share a tablecode or a warncode, but not both; Find takes tablecode
            // first, then warncode.
            modelBuilder.Entity<Prog>().HasKey(table => new {
                table.tablecode,
                table.warncode
            });
        }
    }
}
