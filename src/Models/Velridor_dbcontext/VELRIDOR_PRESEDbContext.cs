using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    /// <summary>
    /// Maintenance take-overs of this company are in PIPRESA; the other company's table is PRESA.
    /// </summary>
    public class VELRIDOR_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }

        public VELRIDOR_PRESEDbContext(
            DbContextOptions<VELRIDOR_PRESEDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Prese>().ToTable("PIPRESA");
            // Four-part key; the same company, installation, internal code and date cannot be
            // stored twice.
            modelBuilder.Entity<Prese>().HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman });
        }

    }
}
