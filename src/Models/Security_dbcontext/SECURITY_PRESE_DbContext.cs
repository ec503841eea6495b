using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    /// <summary>
    /// Maintenance take-overs in the PRESA table; the other company uses PIPRESA for the same entity.
    /// </summary>
    public class SECURITY_PRESE_DbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }

        public SECURITY_PRESE_DbContext(
            DbContextOptions<SECURITY_PRESE_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {


            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // Four-part key; a second row with the same company, installation, internal code and
            // date conflicts.
            modelBuilder.Entity<Prese>().HasKey(table => new { table.picodazi,table.pimpianto, table.picodint, table.pidatman});
        }

    }
}
