/*
 * Exposes Tecnici rows through an EF Core context whose provider and connection come only from the
 * typed options passed to the constructor.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_TECNICI_DbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public OBVOVIK_TECNICI_DbContext(DbContextOptions<OBVOVIK_TECNICI_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView maps the entity to an existing view, so migrations will not create or change
            // API_TECNICI.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}
