/*
 * Maps Magazzini to the LABSEMAGAZZIN table with mgcodmag as its only key column.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_MAGAZZINIDbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; }

        public SICILIA_MAGAZZINIDbContext(DbContextOptions<SICILIA_MAGAZZINIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("LABSEMAGAZZIN");
            // A single-member anonymous type is equivalent to keying on mgcodmag directly, so two
            // rows with the same mgcodmag cannot be tracked together.
            modelBuilder.Entity<Magazzini>().HasKey(table => new { table.mgcodmag });
        }
    }
}
