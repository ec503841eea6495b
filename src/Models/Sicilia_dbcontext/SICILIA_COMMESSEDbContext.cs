/*
 * Reads Commessa entities through the API_COMMESSE view; the constructor only passes on the typed
 * options, which supply the provider and connection.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_COMMESSEDbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }

        public SICILIA_COMMESSEDbContext(DbContextOptions<SICILIA_COMMESSEDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view must already exist, because migrations do not create it.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
