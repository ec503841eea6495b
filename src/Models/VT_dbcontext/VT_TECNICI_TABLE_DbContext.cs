/*
 * Exposes the TECNICI table as Tectable, with each TecniciTable row identified by tccodazi and
 * tccodice together.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    /// <summary>
    /// DBCONTEXT TECNICI
    /// </summary>
    public class VT_TECNICI_TABLE_DbContext : DbContext
    {
        public VT_TECNICI_TABLE_DbContext(DbContextOptions<VT_TECNICI_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<TecniciTable> Tectable { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder) 
        {
            modelBuilder.Entity<TecniciTable>().ToTable("TECNICI");
            // The key puts tccodazi first, so Find takes tccodazi then tccodice, and the same
            // tccodice may repeat under different tccodazi values.
            modelBuilder.Entity<TecniciTable>().HasKey(table => new {
                table.tccodazi,
                table.tccodice
            });
        }
    }

}
