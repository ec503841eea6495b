/*
 * Maps AziendaRif entities to the PIAZIRIF table and gives them a composite key, so the Azi set
 * can query, track and save rows.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json.Serialization;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_AziendaRifDbContext : DbContext
    {
        public DbSet<AziendaRif> Azi { get; set; }

        public DISCO_AziendaRifDbContext(DbContextOptions<DISCO_AziendaRifDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");

            // Find on Azi takes the three key values in this order: piazihoc, then picodtec, then
            // pirifazi.
            modelBuilder.Entity<AziendaRif>()
                .HasKey(table => new { table.piazihoc, table.picodtec, table.pirifazi });
        }
    }
}
