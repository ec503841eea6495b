/*
 * Reads Manprog entities from the API_MANPROG view through Manutenzioni. Mapped with ToView, the
 * view is excluded from what EF Core migrations build.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }

        public SECURITY_MANPROG_TECDbContext(
            DbContextOptions<SECURITY_MANPROG_TECDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");

        }

    }
}
