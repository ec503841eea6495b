/*
 * Reads Pagam entities from the API_PAGAMENTI view through the Pagamenti set, set up entirely by
 * the options passed to the constructor.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }

        public SICILIA_PAGAMDbContext(DbContextOptions<SICILIA_PAGAMDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create or change this view.
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }
}
