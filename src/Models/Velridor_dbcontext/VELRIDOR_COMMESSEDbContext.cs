/*
 * Reads Commessa entities from the API_COMMESSE view through Commesse. ToView keeps migrations
 * from creating or altering this database object.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_COMMESSEDbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }

        public VELRIDOR_COMMESSEDbContext(
            DbContextOptions<VELRIDOR_COMMESSEDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");

        }

    }
}
