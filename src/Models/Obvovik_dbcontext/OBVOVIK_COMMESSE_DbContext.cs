using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_COMMESSE_DbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }
        public OBVOVIK_COMMESSE_DbContext(DbContextOptions<OBVOVIK_COMMESSE_DbContext> options)
        :base(options)
        {

        }
            protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Obvovik's Commessa reads the API_COMMESSE view; this type is separate from
            // Valrano's Commessa, though both use the same view name.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
