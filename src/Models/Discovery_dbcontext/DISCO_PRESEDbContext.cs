using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Maps the PIPRESA table. The Priroza context maps the same Prese entity to PRESA instead.
    /// </summary>
    public class DISCO_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }
        public DISCO_PRESEDbContext(DbContextOptions<DISCO_PRESEDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PIPRESA");

            // The four key columns match the Priroza mapping, so one Prese class serves both
            // tables.
            modelBuilder.Entity<Prese>()
                .HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman  });
        }
    }
}
