/*
 * Maps Mag_New rows to the OBVOVIK2MAG_NEW table through Mag, so added or changed rows are saved
 * there.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_MAG_NEW_DbContext : DbContext
    {
        public DbSet<Mag_New> Mag { get; set; }
        public OBVOVIK_MAG_NEW_DbContext(DbContextOptions<OBVOVIK_MAG_NEW_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("OBVOVIK2MAG_NEW");
            // Rows are keyed by seriale_rapportino plus riga, so one seriale_rapportino can hold
            // many distinct riga values.
            modelBuilder.Entity<Mag_New>().HasKey(table => new {
                table.seriale_rapportino,
                table.riga
            });
        }

    }
}
