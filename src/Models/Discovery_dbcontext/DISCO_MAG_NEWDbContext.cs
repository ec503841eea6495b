/*
 * Maps Mag_New entities to the DISCOMAG_NEW table so the Mag set can query and save them.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_MAG_NEWDbContext : DbContext
    {
        public DbSet<Mag_New> Mag { get; set; }

        public DISCO_MAG_NEWDbContext(DbContextOptions<DISCO_MAG_NEWDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("DISCOMAG_NEW");

            // A row is identified by seriale_rapportino plus riga, so several rows can share one
            // seriale_rapportino as long as riga differs.
            modelBuilder.Entity<Mag_New>()
                .HasKey(table => new { table.seriale_rapportino, table.riga});
        }
    }
}
