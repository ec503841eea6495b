/*
 * Maps Compo_Impia_Table rows to the OBVOVIK2MICOMIMP table through Componen, so added or changed
 * components are saved there.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_COMPO_IMPIA_TABLE_DbContext : DbContext
    {
        public DbSet<Compo_Impia_Table> Componen { get; set; }
        public OBVOVIK_COMPO_IMPIA_TABLE_DbContext(DbContextOptions<OBVOVIK_COMPO_IMPIA_TABLE_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("OBVOVIK2MICOMIMP");
            // The key is cocodimp, cprownum and cocodazi in that order, so the same cprownum may
            // recur under another cocodimp or cocodazi.
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new {
                table.cocodimp,
                table.cprownum,
                table.cocodazi
            });
        }
    }
}
