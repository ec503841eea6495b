/*
 * Maps Rapp_New rows to the RAPP_NEW table through Rapps, so added or changed rows are saved
 * there.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }
        public BELRITRO_RAPP_NEWDbContext(DbContextOptions<BELRITRO_RAPP_NEWDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is set here, so the key comes from Rapp_New itself.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }
}
