/*
 * Reads Pagam rows from the API_PAGAMENTI view through the Pagamenti set. Each LINQ query on the
 * set is translated to SQL against that view.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }

        public DISCO_PAGAMDbContext(DbContextOptions<DISCO_PAGAMDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI"); // Nome della vista nel database
        }
    }

}
