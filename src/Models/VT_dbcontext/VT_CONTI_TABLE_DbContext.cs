/*
 * Exposes the CONTI table as Anagtable, one AnagTable entity per row, identified by a three-part
 * key.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{

    public class VT_CONTI_TABLE_DbContext : DbContext
    {
        public VT_CONTI_TABLE_DbContext(DbContextOptions<VT_CONTI_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<AnagTable> Anagtable { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder) 
        {
            modelBuilder.Entity<AnagTable>().ToTable("CONTI");
            // Find takes antipcon, ancodice and ancodazi in that order, and a row is unique only
            // on all three together.
            modelBuilder.Entity<AnagTable>().HasKey(table => new {
                table.antipcon,
                table.ancodice,
                table.ancodazi
            });
        }
    }


}
