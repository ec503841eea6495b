/*
 * Maps Rapp_New to table RAPP_NEW with ToTable only. Its primary key therefore comes from EF Core
 * conventions or attributes on Rapp_New.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_RAPP_NEW_DbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }

        public SECURITY_RAPP_NEW_DbContext(
            DbContextOptions<SECURITY_RAPP_NEW_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");

        }

    }
}
