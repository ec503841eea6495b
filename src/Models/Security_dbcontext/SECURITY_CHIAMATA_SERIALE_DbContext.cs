/*
 * Maps ChiamataSeriale to LABSEPINUMCHI, keyed only on piditta, so the context tracks at most one
 * row per piditta value.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CHIAMATA_SERIALE_DbContext : DbContext
    {
        public DbSet<ChiamataSeriale> Seriali { get; set; }

        public SECURITY_CHIAMATA_SERIALE_DbContext(DbContextOptions<SECURITY_CHIAMATA_SERIALE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamataSeriale>().ToTable("LABSEPINUMCHI");
            // An anonymous type with a single member gives a single-column key, equivalent to
            // HasKey(t => t.piditta).
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new { table.piditta });
        }
    }
}
