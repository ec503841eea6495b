/*
 * Maps Compo_Impia_Table to LABSEMICOMIMP, identifying each row by cocodimp, cprownum and cocodazi
 * together rather than by any single column.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_COMPO_IMPIA_TABLEDbContext : DbContext
    {
        public DbSet<Compo_Impia_Table> Componen { get; set; }

        public SICILIA_COMPO_IMPIA_TABLEDbContext(DbContextOptions<SICILIA_COMPO_IMPIA_TABLEDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("LABSEMICOMIMP");
            // Find takes the three values in this order: cocodimp, cprownum, cocodazi. The same
            // cprownum can appear again under another cocodimp or cocodazi.
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new { table.cocodimp, table.cprownum, table.cocodazi });
        }
    }
}
