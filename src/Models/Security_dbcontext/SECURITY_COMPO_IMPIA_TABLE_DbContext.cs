/*
 * Maps Compo_Impia_Table entities to table LABSEMICOMIMP, so rows can be tracked and saved through
 * Componen. Each row is identified by the three-part key cocodimp, cprownum, cocodazi.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_COMPO_IMPIA_TABLE_DbContext : DbContext
    {
        public DbSet<Compo_Impia_Table> Componen { get; set; }

        public SECURITY_COMPO_IMPIA_TABLE_DbContext(
            DbContextOptions<SECURITY_COMPO_IMPIA_TABLE_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("LABSEMICOMIMP");
            // Rows clash only when all three values match; Find expects them in this order.
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new { table.cocodimp, table.cprownum, table.cocodazi });
        }
    }
}
