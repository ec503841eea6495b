/*
 * Exposes the PIAZIRIF table as Azi, with each AziendaRif row identified by piazihoc, picodtec and
 * pirifazi together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_AZIENDA_RIF_DbContext : DbContext
    {
        public BELRITRO_AZIENDA_RIF_DbContext(DbContextOptions<BELRITRO_AZIENDA_RIF_DbContext> options) : base(options)
        {
        }

        public DbSet<AziendaRif> Azi { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");
            // Find takes piazihoc, picodtec and pirifazi in this order, and a row is unique only
            // on all three values.
            modelBuilder.Entity<AziendaRif>().HasKey(table => new {
                table.piazihoc,
                table.picodtec,
                table.pirifazi
            });
        }
    }
}
