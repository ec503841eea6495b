/*
 * Maps Prog entities to table cpwarn so rows can be queried, tracked and saved through
 * Progressivi. Each row is keyed by tablecode together with warncode.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.DORLELIO_dbcontext
{
    public class DORLELIO_CHIAMATA_PROG_DbContext : DbContext
    {
        public DbSet<Prog> Progressivi { get; set; }

        public DORLELIO_CHIAMATA_PROG_DbContext(
            DbContextOptions<DORLELIO_CHIAMATA_PROG_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Composite key: two rows clash only when both values match, and Find takes tablecode
            // first, then warncode.
            modelBuilder.Entity<Prog>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
