/*
 * Maps Magazzini to table SAROMMAGAZZIN, keyed by mgcodmag alone. SECURITY_MAGAZZINI_DbContext
 * maps the same entity to LABSEMAGAZZIN instead.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_MAGAZZINIDbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; }

        public VELRIDOR_MAGAZZINIDbContext(
            DbContextOptions<VELRIDOR_MAGAZZINIDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("SAROMMAGAZZIN");
            modelBuilder.Entity<Magazzini>().HasKey(table => new { table.mgcodmag });
        }
    }
}
