/*
 * Exposes the MIMPIANTI table as Impia with ImpiantoTable entities, unlike the contexts that map
 * Impianto onto views.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_IMPIANTI_TABLE_DbContext : DbContext
    {
        public VT_IMPIANTI_TABLE_DbContext(DbContextOptions<VT_IMPIANTI_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<ImpiantoTable> Impia { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ImpiantoTable>().ToTable("MIMPIANTI");
            // Find takes imcodimp then imcodazi, and the same imcodimp may recur under different
            // imcodazi values.
            modelBuilder.Entity<ImpiantoTable>().HasKey(table => new {
                table.imcodimp,
                table.imcodazi
            });
        }
    }
}
