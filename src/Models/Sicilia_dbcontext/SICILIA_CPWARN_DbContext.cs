/*
 * Maps Prog2 onto the cpwarn table with the same two-part key that SICILIA_CHIAMATA_PROG_DbContext
 * uses for Prog, so one table name is reached through two entity types.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_CPWARN_DbContext : DbContext
    {
        public DbSet<Prog2> Progressivi { get; set; }

        public SICILIA_CPWARN_DbContext(DbContextOptions<SICILIA_CPWARN_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            // Identity needs both tablecode and warncode, and Find takes them in that order.
            modelBuilder.Entity<Prog2>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
