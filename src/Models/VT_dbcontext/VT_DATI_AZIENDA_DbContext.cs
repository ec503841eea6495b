/*
 * Exposes the DATI_AZIENDA table as Dati, with each DatiAzienda row identified by azienda and
 * tecnico together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_DATI_AZIENDA_DbContext : DbContext
    {
        public VT_DATI_AZIENDA_DbContext(DbContextOptions<VT_DATI_AZIENDA_DbContext> options) : base(options)
        {
        }

        public DbSet<DatiAzienda> Dati { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<DatiAzienda>().ToTable("DATI_AZIENDA");
            // Find needs azienda first, then tecnico, and one azienda value may hold many rows
            // with different tecnico values.
            modelBuilder.Entity<DatiAzienda>().HasKey(table => new { table.azienda, table.tecnico });
        }
    }
}
