/*
 * Exposes Impianto rows read from the API_IMPIANTI view through Impia.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_IMPIANTI_DbContext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }
        public OBVOVIK_IMPIANTI_DbContext(DbContextOptions<OBVOVIK_IMPIANTI_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Mapped as a view, so migrations skip it, and any key comes from Impianto itself.
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }
}
