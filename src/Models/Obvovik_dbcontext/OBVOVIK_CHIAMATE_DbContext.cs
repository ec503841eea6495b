/*
 * Exposes Chiamate rows read from the API_CHIAMATE view.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CHIAMATE_DbContext : DbContext
    {

        public DbSet<Chiamate> Chiamate { get; set; }
        public OBVOVIK_CHIAMATE_DbContext(DbContextOptions<OBVOVIK_CHIAMATE_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is set here, so any key comes from the Chiamate type itself; migrations skip
            // this view.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }

    }
}
