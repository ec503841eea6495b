using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Priroza_dbcontext
{
    /// <summary>
    /// Read mapping over the API_RAPPORTINI view. Schema changes are made in the database view, not
    /// through migrations of this context.
    /// </summary>
    public class CALVEBEX_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; }

        public CALVEBEX_RAPPORTINIDbContext(DbContextOptions<CALVEBEX_RAPPORTINIDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view name must match the database exactly, and the Rapportino properties must
            // match the view's column names.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI"); // Nome della vista nel database
        }
    }

}
