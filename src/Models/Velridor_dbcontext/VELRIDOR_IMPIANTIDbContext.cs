/*
 * Exposes Impianto entities from the API_IMPIANTI view through Impia. Because of ToView, EF Core
 * migrations leave that view untouched.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_IMPIANTIDbContext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }

        public VELRIDOR_IMPIANTIDbContext(
            DbContextOptions<VELRIDOR_IMPIANTIDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");

        }

    }
}
