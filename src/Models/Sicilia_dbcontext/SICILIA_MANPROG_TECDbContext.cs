/*
 * Exposes Manprog entities, as Manutenzioni, from the API_MANPROG view; the provider and
 * connection come from the typed options passed in.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }

        public SICILIA_MANPROG_TECDbContext(DbContextOptions<SICILIA_MANPROG_TECDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view must already exist, because migrations do not create it.
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }
}
