/*
 * Reads the API_IMPIANTI view as Impianto entities through Impia; migrations leave the view
 * untouched, and BELRITRO_IMPIANTIDbContext maps the same entity and view name.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    /// <summary>
    /// DBCONTEXT IMPIANTI
    /// </summary>
    public class VT_IMPIANTI_DbContext : DbContext
    {
        public VT_IMPIANTI_DbContext(DbContextOptions<VT_IMPIANTI_DbContext> options) : base(options)
        {
        }

        public DbSet<Impianto> Impia { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }


    }

}
