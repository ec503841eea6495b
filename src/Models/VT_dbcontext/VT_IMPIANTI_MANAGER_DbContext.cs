/*
 * Maps Impianto to the API_IMPIANTI_VT view, whereas VT_IMPIANTI_DbContext maps the same entity
 * type to API_IMPIANTI; both expose it as Impia.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_IMPIANTI_MANAGER_DbContext : DbContext
    {
        public VT_IMPIANTI_MANAGER_DbContext(DbContextOptions<VT_IMPIANTI_MANAGER_DbContext> options) : base(options)
        {
        }

        public DbSet<Impianto> Impia { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI_VT");
        }
    }
}
