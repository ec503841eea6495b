/*
 * Maps Rapp_New to the RAPP_NEW table, and no key is set in this context.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }

        public SICILIA_RAPP_NEWDbContext(DbContextOptions<SICILIA_RAPP_NEWDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Because no key is set here, Rapp_New's key has to come from attributes on the entity
            // or from EF conventions.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }
}
