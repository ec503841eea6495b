/*
 * Maps Magazzini entities to the DISCOMAGAZZIN table so the Magaz set can query and save them.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_MAGAZZINIDbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; }

        public DISCO_MAGAZZINIDbContext(DbContextOptions<DISCO_MAGAZZINIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("DISCOMAGAZZIN");


            // mgcodmag alone is the key, even though it is wrapped in an anonymous type, so Find
            // needs just that one value.
            modelBuilder.Entity<Magazzini>()
                .HasKey(table => new { table.mgcodmag});
        }
    }

}
