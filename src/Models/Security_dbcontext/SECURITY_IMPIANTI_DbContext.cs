/*
 * Exposes Impianto entities from the API_IMPIANTI view through Impia. ToView means EF Core
 * migrations never create or alter this view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_IMPIANTI_DbContext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }

        public SECURITY_IMPIANTI_DbContext(
            DbContextOptions<SECURITY_IMPIANTI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");


        }

    }
}
