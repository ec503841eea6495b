/*
 * Reads the API_CHIAMATE view as Chiamate entities; BELRITRO_CHIAMATE_TABLE_DbContext maps the
 * CHIAMATE table separately with ChiamateTable and a composite key.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_CHIAMATE_DbContext : DbContext
    {
        public BELRITRO_CHIAMATE_DbContext(DbContextOptions<BELRITRO_CHIAMATE_DbContext> options) : base(options)
        {
        }

        public DbSet<Chiamate> Chiamate { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }
}
