using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_SOSTITUZIONI_DbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }
        public OBVOVIK_SOSTITUZIONI_DbContext(DbContextOptions<OBVOVIK_SOSTITUZIONI_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // API_SOSTITUZIONI is mapped as a view here for Obvovik's Sostituzione; migrations
            // leave it untouched.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
