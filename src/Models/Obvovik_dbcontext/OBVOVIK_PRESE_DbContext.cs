/*
 * Maps Prese rows to the PRESA table through the Prese set, keyed on four columns.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_PRESE_DbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }
        public OBVOVIK_PRESE_DbContext(DbContextOptions<OBVOVIK_PRESE_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // A row is unique for picodazi, pimpianto, picodint and pidatman together, and Find
            // takes its values in this order.
            modelBuilder.Entity<Prese>().HasKey(table => new {
                table.picodazi,
                table.pimpianto,
                table.picodint,
                table.pidatman
            });
        }
    }
}
