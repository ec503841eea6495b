/*
 * Maps AziendaRif rows to the PIAZIRIF table through Azi, with a three-column key, so rows can be
 * queried and saved.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_AZIENDA_RIF_DbContext : DbContext
    {
        public DbSet<AziendaRif> Azi { get; set; }
        public OBVOVIK_AZIENDA_RIF_DbContext(DbContextOptions<OBVOVIK_AZIENDA_RIF_DbContext> options)
            : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");

            // Key order matters: Find on Azi takes the piazihoc, picodtec and pirifazi values in
            // that order.
            modelBuilder.Entity<AziendaRif>().HasKey(table => new {
                table.piazihoc,
                table.picodtec,
                table.pirifazi
            });
        }
    }
}
