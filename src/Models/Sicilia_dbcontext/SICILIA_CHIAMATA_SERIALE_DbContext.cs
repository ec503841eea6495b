/*
 * Maps ChiamataSeriale to LABSEPINUMCHI keyed by piditta alone, the same as
 * SECURITY_CHIAMATA_SERIALE_DbContext apart from the options type.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CHIAMATA_SERIALE_DbContext : DbContext
    {
        public DbSet<ChiamataSeriale> Seriali { get; set; }

        public SICILIA_CHIAMATA_SERIALE_DbContext(DbContextOptions<SICILIA_CHIAMATA_SERIALE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamataSeriale>().ToTable("LABSEPINUMCHI");
            // A one-member anonymous type gives a single-column key, so two tracked rows with the
            // same piditta conflict.
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new { table.piditta });
        }
    }
}
