/*
 * Exposes Chiusure rows read from the API_CHIUSURE view through the Chiusure set.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CHIUSURE_DbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }
        public OBVOVIK_CHIUSURE_DbContext(DbContextOptions<OBVOVIK_CHIUSURE_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // As a view mapping, migrations neither create nor change API_CHIUSURE, and any key
            // comes from Chiusure itself.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }
}
