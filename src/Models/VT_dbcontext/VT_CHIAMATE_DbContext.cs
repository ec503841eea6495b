/*
 * Declares three contexts: two map the same Chiamate type to different views, API_CHIAMATE and
 * API_CHIAMATE_VT, and the third maps ChiamateTable to the CHIAMATE table. One model maps an
 * entity type to only one view, so the two view mappings need separate context types.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_CHIAMATE_DbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        public VT_CHIAMATE_DbContext(DbContextOptions<VT_CHIAMATE_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }

    }

    public class VT_CHIAMATE_MANAGER_DbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        public VT_CHIAMATE_MANAGER_DbContext(DbContextOptions<VT_CHIAMATE_MANAGER_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE_VT");
        }

    }
    /// <summary>
    /// The only context in this set with a configured key, a composite of chcodazi then chserial,
    /// so Find on Chi takes the two values in that order.
    /// </summary>
    public class VT_CHIAMATE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiamateTable> Chi { get; set; }
        public VT_CHIAMATE_TABLE_DbContext(DbContextOptions<VT_CHIAMATE_TABLE_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new {
                        table.chcodazi,
                        table.chserial
                    });
        }

    }
}
