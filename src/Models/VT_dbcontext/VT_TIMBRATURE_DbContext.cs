/*
 * Exposes the TIMBRATURE table as Timbr, with each Timbratura row keyed by id.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_TIMBRATURE_DbContext : DbContext
    {
        public VT_TIMBRATURE_DbContext(DbContextOptions<VT_TIMBRATURE_DbContext> options) : base(options)
        {
        }

        public DbSet<Timbratura> Timbr { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
            // An anonymous type with one member still gives a single-property key, so Find takes
            // just the id value.
            modelBuilder.Entity<Timbratura>().HasKey(table => new { table.id });
        }
    }
}
