using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Maps the RAPP_NEW table. The table name matches the Priroza context, but each uses its own
    /// connection.
    /// </summary>
    public class DISCO_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }

        public DISCO_RAPP_NEWDbContext(DbContextOptions<DISCO_RAPP_NEWDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is set here, so Rapp_New must carry its own key attribute.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW"); // Nome della tabella nel database
        }
    }
}
