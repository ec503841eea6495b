/*
 * Maps AziendaRif to the PIAZIRIF table, where a row is identified only by piazihoc, picodtec and
 * pirifazi taken together.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_AZIENDA_RIF_DbContext : DbContext
    {
        public DbSet<AziendaRif> Azi { get; set; }

        public SICILIA_AZIENDA_RIF_DbContext(DbContextOptions<SICILIA_AZIENDA_RIF_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");
            // With a three-part key, two rows may share any one or two of these values but not all
            // three. Find takes the values in this order, piazihoc first.
            modelBuilder.Entity<AziendaRif>().HasKey(table => new {
                table.piazihoc,
                table.picodtec,
                table.pirifazi
            });

        }
    }
}
