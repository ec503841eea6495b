/*
 * Exposes Commessa rows read from the API_COMMESSE view through Commesse.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_COMMESSE_DbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }
        public OBVOVIK_COMMESSE_DbContext(DbContextOptions<OBVOVIK_COMMESSE_DbContext> options)
        :base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // VALRANO_COMMESSEDbContext maps the same view; each context keeps its own change
            // tracker.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
