/*
 * Exposes the REGISTRAZIONI table as Reg, with each Registrazione row keyed by Id.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_REGISTRAZIONE_DbContext : DbContext
    {
        public VT_REGISTRAZIONE_DbContext(DbContextOptions<VT_REGISTRAZIONE_DbContext> options) : base(options)
        {
        }

        public DbSet<Registrazione> Reg { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Registrazione>().ToTable("REGISTRAZIONI");
            // Wrapping Id in an anonymous type still gives a single-property key, the same as
            // HasKey(table => table.Id).
            modelBuilder.Entity<Registrazione>().HasKey(table => new { table.Id });
        }
    }
}
