/*
 * Exposes Pagam rows read from the API_PAGAMENTI view through Pagamenti.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_PAGAM_DbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }
        public OBVOVIK_PAGAM_DbContext(DbContextOptions<OBVOVIK_PAGAM_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // As a view mapping, migrations neither create nor alter API_PAGAMENTI.
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }

    }
}
