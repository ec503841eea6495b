/*
 * Reads Chiamate through the API_CHIAMATE view; SECURITY_CHIAMATE_TABLE_DbContext maps the
 * CHIAMATE table itself separately, as ChiamateTable.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }

        public SECURITY_CHIAMATEDbContext(DbContextOptions<SECURITY_CHIAMATEDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view must exist beforehand, because migrations do not create it.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }
}
