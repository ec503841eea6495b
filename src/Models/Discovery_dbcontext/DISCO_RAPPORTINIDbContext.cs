using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Context over the API_RAPPORTINI view. It uses the same Rapportino entity as the Priroza
    /// context.
    /// </summary>
    public class DISCO_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }

        public DISCO_RAPPORTINIDbContext(DbContextOptions<DISCO_RAPPORTINIDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Both companies' views must expose the same columns, because Rapportino is shared
            // between them.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI"); // Nome della vista nel database
        }
    }

}
