using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Context over the API_TECNICI view. Tecnici is shared with the Priroza context, so both
    /// views must match.
    /// </summary>
    public class DISCO_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public DISCO_TECNICIDbContext(DbContextOptions<DISCO_TECNICIDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI"); // Nome della vista nel database
        }
    }
}
