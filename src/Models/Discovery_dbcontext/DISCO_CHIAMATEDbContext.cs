/*
 * Reads Chiamate rows from the API_CHIAMATE database view through the Chiamate set. Each LINQ
 * query on that set becomes SQL against the view.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        public DISCO_CHIAMATEDbContext(DbContextOptions<DISCO_CHIAMATEDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE"); // Nome della vista nel database
        }
    }

}
