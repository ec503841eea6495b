/*
 * Maps Mag_New to LABSEMAG_NEW, keyed by seriale_rapportino and riga, so several riga values can
 * share one seriale_rapportino.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_MAG_NEWDbContext : DbContext
    {
        public DbSet<Mag_New> Mag { get; set; }

        public SICILIA_MAG_NEWDbContext(DbContextOptions<SICILIA_MAG_NEWDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("LABSEMAG_NEW");
            // Find expects seriale_rapportino first, then riga.
            modelBuilder.Entity<Mag_New>().HasKey(table => new { table.seriale_rapportino, table.riga});
        }
    }
}
