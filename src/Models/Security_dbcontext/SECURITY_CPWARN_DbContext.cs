/*
 * Maps Prog2 to table cpwarn with the same composite key, tablecode then warncode, that
 * DORLELIO_CHIAMATA_PROG_DbContext gives Prog. Each context takes its own typed options.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CPWARN_DbContext : DbContext
    {
        public DbSet<Prog2> Progressivi { get; set; }

        public SECURITY_CPWARN_DbContext(
            DbContextOptions<SECURITY_CPWARN_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            modelBuilder.Entity<Prog2>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
