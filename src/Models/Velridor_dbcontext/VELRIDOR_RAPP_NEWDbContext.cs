/*
 * Maps Rapp_New to table RAPP_NEW with ToTable only. Its key therefore comes from EF Core
 * conventions or attributes on Rapp_New.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }

        public VELRIDOR_RAPP_NEWDbContext(
            DbContextOptions<VELRIDOR_RAPP_NEWDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");

        }

    }
}
