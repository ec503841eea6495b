/*
 * Reads the API_CHIUSURE view as Chiusure entities through the Chiusure set; no key is configured
 * here, and migrations leave the view untouched.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_CHIUSUREDbContext : DbContext
    {
        public BELRITRO_CHIUSUREDbContext(DbContextOptions<BELRITRO_CHIUSUREDbContext> options) : base(options)
        {
        }

        public DbSet<Chiusure> Chiusure { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }
}
