/*
 * Reads Impianto entities, exposed as Impia, from the API_IMPIANTI view of the database set
 * through this context's options.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_IMPIANTIDbContext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }

        public SICILIA_IMPIANTIDbContext(DbContextOptions<SICILIA_IMPIANTIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create or alter this view.
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }
}
