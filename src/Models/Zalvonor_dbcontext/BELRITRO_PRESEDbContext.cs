/*
 * Exposes the PRESA table as Prese, with each Prese row identified by four columns together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_PRESEDbContext : DbContext
    {
        public BELRITRO_PRESEDbContext(DbContextOptions<BELRITRO_PRESEDbContext> options) : base(options)
        {
        }

        public DbSet<Prese> Prese { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // Find takes picodazi, pimpianto, picodint and pidatman in this order, so rows that
            // differ only in pidatman stay distinct.
            modelBuilder.Entity<Prese>().HasKey(table => new {table.picodazi, table.pimpianto, table.picodint,table.pidatman});
        }
    }
}
