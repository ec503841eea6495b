/*
 * Exposes the TEDESMAGAZZIN table as Magaz, with each Magazzini row keyed by mgcodmag alone.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_MAGAZZINIDbContext : DbContext
    {
        public BELRITRO_MAGAZZINIDbContext(DbContextOptions<BELRITRO_MAGAZZINIDbContext> options) : base(options)
        {
        }

        public DbSet<Magazzini> Magaz { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("TEDESMAGAZZIN");
            // A one-member anonymous type gives a single-column key, so Find takes only mgcodmag.
            modelBuilder.Entity<Magazzini>().HasKey(table => new { table.mgcodmag });        
        }
    }

}
