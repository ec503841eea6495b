/*
 * Exposes the cpwarn table as Progressivi through the Prog entity, keyed by tablecode and
 * warncode; BELRITRO_CPWARN_DbContext maps the same table and key with Prog2.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_CHIAMATA_PROG_DbContext : DbContext
    {
        public BELRITRO_CHIAMATA_PROG_DbContext(DbContextOptions<BELRITRO_CHIAMATA_PROG_DbContext> options) : base(options)
        {
        }

        public DbSet<Prog> Progressivi { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Find takes tablecode then warncode.
            modelBuilder.Entity<Prog>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
