/*
 * Maps AziendaRif onto the PIAZIRIF table with a three-part key, piazihoc then picodtec then
 * pirifazi; a row is identified only by all three, and Find on Azi takes the values in that order.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_AZIENDA_RIF_DbContext : DbContext
    {
        public DbSet<AziendaRif> Azi { get; set; }
        public VT_AZIENDA_RIF_DbContext(DbContextOptions<VT_AZIENDA_RIF_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");
            modelBuilder.Entity<AziendaRif>().HasKey(table => new {
                        table.piazihoc,
                        table.picodtec,
                        table.pirifazi
                    });
        }
    }
}
