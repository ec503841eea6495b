using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_RAPP_NEW_DbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }
        public OBVOVIK_RAPP_NEW_DbContext(DbContextOptions<OBVOVIK_RAPP_NEW_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Maps Obvovik's Rapp_New to the RAPP_NEW table, so rows added or changed through
            // Rapps are saved there.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }
}
