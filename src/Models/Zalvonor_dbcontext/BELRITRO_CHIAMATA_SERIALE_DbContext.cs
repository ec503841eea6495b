/*
 * Exposes the TEDESPINUMCHI table as Seriali, with each ChiamataSeriale row identified by piditta
 * alone.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_CHIAMATA_SERIALE_DbContext : DbContext
    {
        public BELRITRO_CHIAMATA_SERIALE_DbContext(DbContextOptions<BELRITRO_CHIAMATA_SERIALE_DbContext> options) : base(options)
        {
        }

        public DbSet<ChiamataSeriale> Seriali { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamataSeriale>().ToTable("TEDESPINUMCHI");
            // The anonymous type has one member, so this is a single-column key and the context
            // can track at most one row for each piditta value.
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new {
                table.piditta
            });
        }
    }
}
