using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public SICILIA_TECNICIDbContext(DbContextOptions<SICILIA_TECNICIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // This maps the same API_TECNICI view as OBVOVIK_TECNICI_DbContext, but it reads from
            // whatever database this context's options point to.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}
