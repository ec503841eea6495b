/*
 * Exposes the TEDESMICOMIMP table as Componen, with each Compo_Impia_Table row identified by
 * cocodimp, cprownum and cocodazi together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_COMPO_IMPIA_TABLEDbContext : DbContext
    {
        public BELRITRO_COMPO_IMPIA_TABLEDbContext(DbContextOptions<BELRITRO_COMPO_IMPIA_TABLEDbContext> options) : base(options)
        {
        }

        public DbSet<Compo_Impia_Table> Componen { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("TEDESMICOMIMP");
            // Find takes cocodimp, cprownum and cocodazi in that order; cprownum lets several rows
            // share one cocodimp and cocodazi pair.
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new {
                table.cocodimp,
                table.cprownum,
                table.cocodazi
            });
        }
    }
}
