/*
 * Reads the API_MANPROG view as Manprog entities through Manutenzioni; no key is configured here,
 * and migrations do not create or alter the view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_MANPROG_TECDbContext : DbContext
    {
        public BELRITRO_MANPROG_TECDbContext(DbContextOptions<BELRITRO_MANPROG_TECDbContext> options) : base(options)
        {
        }

        public DbSet<Manprog> Manutenzioni { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }
}
