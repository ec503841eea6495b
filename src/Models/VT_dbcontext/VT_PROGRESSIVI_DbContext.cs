/*
 * Exposes the PROGRESSIVI table as progr, with one Progressivo row for each azienda and tipo_prog
 * pair.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_PROGRESSIVI_DbContext : DbContext
    {
        public VT_PROGRESSIVI_DbContext(DbContextOptions<VT_PROGRESSIVI_DbContext> options) : base(options)
        {
        }

        public DbSet<Progressivo> progr { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Progressivo>().ToTable("PROGRESSIVI");
            // Find takes azienda then tipo_prog, and tracking a second instance with both values
            // equal throws.
            modelBuilder.Entity<Progressivo>().HasKey(table => new { table.azienda, table.tipo_prog });
        }
    }
}
