/*
 * Maps Prog onto cpwarn with the tablecode and warncode key; SICILIA_CPWARN_DbContext maps the
 * same table to Prog2 instead.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CHIAMATA_PROG_DbContext : DbContext
    {
        public DbSet<Prog> Progressivi { get; set; }

        public SICILIA_CHIAMATA_PROG_DbContext(DbContextOptions<SICILIA_CHIAMATA_PROG_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Both parts of the key are needed for identity, so a row is located only by the pair.
            modelBuilder.Entity<Prog>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
