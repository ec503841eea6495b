/*
 * Reads Rapportino entities from the API_RAPPORTINI view through rapp. Because of ToView, EF Core
 * migrations leave the view untouched.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_RAPPORTINI_DbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }

        public SECURITY_RAPPORTINI_DbContext(
            DbContextOptions<SECURITY_RAPPORTINI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");

        }

    }
}
