/*
 * Maps ChiamateTable rows to the CHIAMATE table through Chi, so added or changed rows are saved
 * there.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CHIAMATE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiamateTable> Chi { get; set; }
        public OBVOVIK_CHIAMATE_TABLE_DbContext(DbContextOptions<OBVOVIK_CHIAMATE_TABLE_DbContext> options)
          : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // Composite key: a chserial is unique only within one chcodazi, and Find takes
            // chcodazi first, then chserial.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new {
                table.chcodazi,
                table.chserial
            });
        }
    }
}
