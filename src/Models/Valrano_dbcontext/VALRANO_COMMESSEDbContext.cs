using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Valrano_dbcontext
{
    public class VALRANO_COMMESSEDbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }
        public VALRANO_COMMESSEDbContext(DbContextOptions<VALRANO_COMMESSEDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // API_COMMESSE is mapped as a view for Valrano's Commessa; migrations do not create
            // it, so it must already exist.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
