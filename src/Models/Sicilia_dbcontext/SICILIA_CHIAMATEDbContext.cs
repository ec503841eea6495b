/*
 * Reads Chiamate from the API_CHIAMATE view of the database named by this context's options;
 * SICILIA_CHIAMATE_TABLE_DbContext maps the CHIAMATE table separately.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }

        public SICILIA_CHIAMATEDbContext(DbContextOptions<SICILIA_CHIAMATEDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view must already exist, because migrations skip it.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }
}
