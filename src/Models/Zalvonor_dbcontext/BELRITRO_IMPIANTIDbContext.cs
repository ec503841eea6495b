/*
 * Reads the API_IMPIANTI view as Impianto entities through Impia, using the same entity, view name
 * and set name as VT_IMPIANTI_DbContext.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_IMPIANTIDbContext : DbContext
    {
        public BELRITRO_IMPIANTIDbContext(DbContextOptions<BELRITRO_IMPIANTIDbContext> options) : base(options)
        {
        }

        public DbSet<Impianto> Impia { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }
}
