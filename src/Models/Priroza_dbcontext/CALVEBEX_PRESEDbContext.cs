/*
 * Maps Prese entities to the PRESA table. DISCO_PRESEDbContext maps the same Prese class to
 * PIPRESA with the same four-column key, so both tables need matching columns.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Priroza_dbcontext
{
    public class CALVEBEX_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }
        public CALVEBEX_PRESEDbContext(DbContextOptions<CALVEBEX_PRESEDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PRESA");

            modelBuilder.Entity<Prese>()
                .HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman });
        }
    }
}
