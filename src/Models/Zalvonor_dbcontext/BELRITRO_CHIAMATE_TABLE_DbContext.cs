/*
 * Exposes the CHIAMATE table as Chi, with each ChiamateTable row identified by chcodazi and
 * chserial together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_CHIAMATE_TABLE_DbContext : DbContext
    {
        public BELRITRO_CHIAMATE_TABLE_DbContext(DbContextOptions<BELRITRO_CHIAMATE_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<ChiamateTable> Chi { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // Find takes chcodazi then chserial, and the same chserial may appear under different
            // chcodazi values without conflict.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new {
                table.chcodazi,
                table.chserial
            });
        }
    }
}
