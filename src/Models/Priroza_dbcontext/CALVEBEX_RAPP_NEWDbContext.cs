/*
 * Maps Rapp_New entities to the RAPP_NEW table through the Rapps set. No key is configured here,
 * so Rapp_New must supply one by convention or attribute.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Priroza_dbcontext
{
    public class CALVEBEX_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }

        public CALVEBEX_RAPP_NEWDbContext(DbContextOptions<CALVEBEX_RAPP_NEWDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW"); // Nome della tabella nel database
        }

    }
}
