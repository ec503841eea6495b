/*
 * Maps ChiamateTable directly onto the CHIAMATE table with a composite key of chcodazi and
 * chserial, alongside the view-based Chiamate context.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CHIAMATE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiamateTable> Chi { get; set; }

        public SECURITY_CHIAMATE_TABLE_DbContext(DbContextOptions<SECURITY_CHIAMATE_TABLE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // Key order matters for Find: pass chcodazi first, then chserial. Rows with the same
            // chserial under different chcodazi values are separate entities.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new { table.chcodazi, table.chserial });

        }
    }
}
