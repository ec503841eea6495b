using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Valrano_dbcontext
{
    public class VALRANO_TIMBRATUREDbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }
        public VALRANO_TIMBRATUREDbContext(DbContextOptions<VALRANO_TIMBRATUREDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Maps Valrano's Timbratura to the TIMBRATURE table, so writes through Timbr are
            // saved there by SaveChanges.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }

    }
}
