/*
 * Maps Prese to the PRESA table with a four-part key of picodazi, pimpianto, picodint and
 * pidatman.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }

        public SICILIA_PRESEDbContext(DbContextOptions<SICILIA_PRESEDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // Only all four values together identify a row, and Find takes them in this order.
            modelBuilder.Entity<Prese>().HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman });
        }
    }
}
