/*
 * Reads the API_PAGAMENTI view as Pagam entities through Pagamenti; the view is only referenced,
 * so migrations never create it.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_PAGAMDbContext : DbContext
    {
        public BELRITRO_PAGAMDbContext(DbContextOptions<BELRITRO_PAGAMDbContext> options) : base(options)
        {
        }

        public DbSet<Pagam> Pagamenti { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }
}
