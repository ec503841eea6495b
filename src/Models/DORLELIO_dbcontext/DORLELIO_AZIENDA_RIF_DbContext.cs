/*
 * Gives EF Core read and write access to table PIAZIRIF as AziendaRif entities through Azi. Each
 * row is identified by the three-column key built in OnModelCreating.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.DORLELIO_dbcontext
{
    public class DORLELIO_AZIENDA_RIF_DbContext : DbContext
    {

        public DbSet<AziendaRif> Azi { get; set; }

        public DORLELIO_AZIENDA_RIF_DbContext(DbContextOptions<DORLELIO_AZIENDA_RIF_DbContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");
            // Key order matters: DbSet.Find must get piazihoc, picodtec and pirifazi in this
            // order.
            modelBuilder.Entity<AziendaRif>().HasKey(table => new { table.piazihoc, table.picodtec,table.pirifazi });
        }
    }
}
