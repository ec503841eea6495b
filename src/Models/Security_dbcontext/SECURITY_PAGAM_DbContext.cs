/*
 * Exposes Pagam entities from the API_PAGAMENTI view through Pagamenti. ToView keeps migrations
 * from creating or modifying that view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_PAGAM_DbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }

        public SECURITY_PAGAM_DbContext(
            DbContextOptions<SECURITY_PAGAM_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");

        }

    }
}
