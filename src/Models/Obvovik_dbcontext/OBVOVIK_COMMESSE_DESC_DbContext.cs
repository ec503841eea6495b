/*
 * Maps CommessaDesc rows to the OBVOVIK2LAV_MAST table through Commdesc, for reads and saves.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_COMMESSE_DESC_DbContext : DbContext
    {
        public DbSet<CommessaDesc> Commdesc { get; set; }
        public OBVOVIK_COMMESSE_DESC_DbContext(DbContextOptions<OBVOVIK_COMMESSE_DESC_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CommessaDesc>().ToTable("OBVOVIK2LAV_MAST");
            // Composite key: one laserial may repeat with different latiplav values, and Find
            // takes laserial first, then latiplav.
            modelBuilder.Entity<CommessaDesc>().HasKey(table => new {
                table.laserial,
                table.latiplav
            });
        }
    }
}
