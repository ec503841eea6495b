/*
 * Exposes the RAPP_NEW table as Rapps, with each Rapp_New row identified by seriale_rapportino
 * alone.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_RAPP_NEW_TABLE_DbContext : DbContext
    {
        public VT_RAPP_NEW_TABLE_DbContext(DbContextOptions<VT_RAPP_NEW_TABLE_DbContext> options) : base(options)
        {
        }

        public DbSet<Rapp_New> Rapps { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
            // The anonymous type has one member, so this is a single-column key; the trailing
            // comma adds no second part.
            modelBuilder.Entity<Rapp_New>().HasKey(table => new { 
                table.seriale_rapportino,
            });
        }
    }
}
