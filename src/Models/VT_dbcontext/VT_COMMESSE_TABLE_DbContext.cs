/*
 * Exposes the COMMESSE table as CommTable and maps each row to a CommesseVT_Table entity.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_COMMESSE_TABLE_DbContext : DbContext
    {
        public VT_COMMESSE_TABLE_DbContext(DbContextOptions<VT_COMMESSE_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<CommesseVT_Table> CommTable { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CommesseVT_Table>().ToTable("COMMESSE");
            // Find takes the values in this order, laserial then lacodazi, and tracking two rows
            // with both values equal throws.
            modelBuilder.Entity<CommesseVT_Table>().HasKey(table => new { 
                table.laserial,
                table.lacodazi
            });
        }
    }
}
