/*
 * Maps Timbratura rows to the TIMBRATURE table through Timbr, so added or changed rows are saved
 * there.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_TIMBRATUREDbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }
        public BELRITRO_TIMBRATUREDbContext(DbContextOptions<BELRITRO_TIMBRATUREDbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // VALRANO_TIMBRATUREDbContext maps the same table, and the two contexts track changes
            // separately.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }

    }
}
