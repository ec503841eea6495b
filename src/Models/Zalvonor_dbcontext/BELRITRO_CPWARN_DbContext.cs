/*
 * Maps Prog2 onto the same cpwarn table and key that BELRITRO_CHIAMATA_PROG_DbContext uses for
 * Prog, and exposes it as Progressivi.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_CPWARN_DbContext : DbContext
    {
        public BELRITRO_CPWARN_DbContext(DbContextOptions<BELRITRO_CPWARN_DbContext> options) : base(options)
        {
        }

        public DbSet<Prog2> Progressivi { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            // Find takes tablecode then warncode.
            modelBuilder.Entity<Prog2>().HasKey(table => new {table.tablecode, table.warncode});
        }
    }
}
