using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_COMPO_IMPIA_DbContext : DbContext
    {
        public DbSet<Compo_Impia> Componen { get; set; }
        public OBVOVIK_COMPO_IMPIA_DbContext(DbContextOptions<OBVOVIK_COMPO_IMPIA_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // API_MICOMIMP is read-only here, mapped as a view; writes to components go through
            // the OBVOVIK2MICOMIMP table context.
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");
        }

    }
}
