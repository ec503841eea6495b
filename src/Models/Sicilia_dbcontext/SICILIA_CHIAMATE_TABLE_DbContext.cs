/*
 * Maps ChiamateTable to the CHIAMATE table with a key of chcodazi plus chserial, matching
 * SECURITY_CHIAMATE_TABLE_DbContext for the database these options select.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CHIAMATE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiamateTable> Chi { get; set; }

        public SICILIA_CHIAMATE_TABLE_DbContext(DbContextOptions<SICILIA_CHIAMATE_TABLE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // Find expects chcodazi and then chserial; a chserial value alone does not identify a
            // row.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new { table.chcodazi, table.chserial });

        }
    }
}
