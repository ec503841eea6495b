/*
 * Reads Manprog entities from the API_MANPROG view through Manutenzioni. With ToView, the view
 * stays outside what EF Core migrations generate.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }

        public VELRIDOR_MANPROG_TECDbContext(
            DbContextOptions<VELRIDOR_MANPROG_TECDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");

        }

    }
}
