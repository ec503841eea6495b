/*
 * Exposes Manprog rows read from the API_MANPROG view through Manutenzioni.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_MANPROG_TEC_DbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }
        public OBVOVIK_MANPROG_TEC_DbContext(DbContextOptions<OBVOVIK_MANPROG_TEC_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create this view, so API_MANPROG must already exist before queries
            // run.
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }

    }
}
