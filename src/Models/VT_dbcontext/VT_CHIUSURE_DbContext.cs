/*
 * Pairs a context that maps Chiusure to the API_CHIUSURE view with a context that maps
 * ChiusureTable to the CCHIUSA table. The view is left out of EF Core migrations, while the table
 * gets a composite key of cccodazi and cccodice, so Find on Chiutable takes those two values in
 * that order.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_CHIUSURE_DbContext : DbContext
    {
        public DbSet<Chiusure> Chiu { get; set; }
        public VT_CHIUSURE_DbContext(DbContextOptions<VT_CHIUSURE_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }

    }

    public class VT_CHIUSURE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiusureTable> Chiutable { get; set; }
        public VT_CHIUSURE_TABLE_DbContext(DbContextOptions<VT_CHIUSURE_TABLE_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiusureTable>().ToTable("CCHIUSA");
            modelBuilder.Entity<ChiusureTable>().HasKey(table => new {
                        table.cccodazi,
                        table.cccodice
                    });
        }

    }


}
