/*
 * Exposes Tecnici entities from the API_TECNICI view through the Tecnici set. ToView means EF Core
 * migrations never build or alter this view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_TECNICI_DbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public SECURITY_TECNICI_DbContext(
            DbContextOptions<SECURITY_TECNICI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");

        }

    }
}
