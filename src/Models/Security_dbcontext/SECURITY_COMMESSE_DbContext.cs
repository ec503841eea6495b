/*
 * Exposes Commessa entities from the API_COMMESSE view through Commesse. ToView keeps migrations
 * from creating or changing that database object.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_COMMESSE_DbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }

        public SECURITY_COMMESSE_DbContext(
            DbContextOptions<SECURITY_COMMESSE_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");


        }

    }
}
