using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }

        public SICILIA_RAPPORTINIDbContext(DbContextOptions<SICILIA_RAPPORTINIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Rapportino is read from the API_RAPPORTINI view. Migrations do not create or alter
            // this view, so it must already exist in the database under this name.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");
        }
    }
}
