/*
 * Maps CC_CI entities to the PIASSCHIU table so the ccci set can query and save rows. The key
 * combines picodazi, picodint and picodchi.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CC_CI_DbContext : DbContext
    {
        public DbSet<CC_CI> ccci { get; set; }
        public DISCO_CC_CI_DbContext(DbContextOptions<DISCO_CC_CI_DbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CC_CI>().ToTable("PIASSCHIU");

            // Two rows with equal values in all three columns would be tracked as a single entity.
            modelBuilder.Entity<CC_CI>()
                .HasKey(table => new { table.picodazi, table.picodint, table.picodchi });
        }
    }

}
