/*
 * Maps Mag_New to table LABSEMAG_NEW under the composite key seriale_rapportino plus riga. As a
 * result, one seriale_rapportino may appear on many rows as long as each has a distinct riga.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_MAG_NEW_DbContext : DbContext
    {
        public DbSet<Mag_New> Mag { get; set; }

        public SECURITY_MAG_NEW_DbContext(
            DbContextOptions<SECURITY_MAG_NEW_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("LABSEMAG_NEW");
            modelBuilder.Entity<Mag_New>().HasKey(table => new { table.seriale_rapportino, table.riga });
        }
    }
}
