/*
 * Maps Magazzini to table LABSEMAGAZZIN and keys every row by mgcodmag alone. A one-member
 * anonymous type in HasKey behaves like a plain single-column key.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_MAGAZZINI_DbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; }

        public SECURITY_MAGAZZINI_DbContext(
            DbContextOptions<SECURITY_MAGAZZINI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("LABSEMAGAZZIN");
            modelBuilder.Entity<Magazzini>().HasKey(table => new { table.mgcodmag });
        }
    }
}
