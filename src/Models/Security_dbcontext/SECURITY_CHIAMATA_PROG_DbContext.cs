/*
 * Maps Prog to the cpwarn table, keyed by tablecode plus warncode; SICILIA_CHIAMATA_PROG_DbContext
 * and SICILIA_CPWARN_DbContext map the same table name.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_CHIAMATA_PROG_DbContext : DbContext
    {
        public DbSet<Prog> Progressivi { get; set; }

        public SECURITY_CHIAMATA_PROG_DbContext(DbContextOptions<SECURITY_CHIAMATA_PROG_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Key lookups need both parts, for example Find(tablecode, warncode), with the values
            // in the order declared here.
            modelBuilder.Entity<Prog>().HasKey(table => new { table.tablecode, table.warncode });
        }
    }
}
