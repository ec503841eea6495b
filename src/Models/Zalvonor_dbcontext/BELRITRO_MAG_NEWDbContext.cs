/*
 * Exposes the TEDESMAG_NEW table as Mag, with each Mag_New row identified by seriale_rapportino
 * and riga together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_MAG_NEWDbContext : DbContext
    {
        public BELRITRO_MAG_NEWDbContext(DbContextOptions<BELRITRO_MAG_NEWDbContext> options) : base(options)
        {
        }

        public DbSet<Mag_New> Mag { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("TEDESMAG_NEW");
            // Find takes seriale_rapportino then riga, and riga lets one seriale_rapportino hold
            // several rows.
            modelBuilder.Entity<Mag_New>().HasKey(table => new {table.seriale_rapportino, table.riga});        
        }
    }
}
