/*
 * Maps BuoniLW to the BUONI table, where each row is identified by the pair azienda and ser_buono
 * rather than by a single column.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_BUONI_DbContext : DbContext
    {
        public DbSet<BuoniLW> buoni { get; set; }

        public SECURITY_BUONI_DbContext(DbContextOptions<SECURITY_BUONI_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BuoniLW>().ToTable("BUONI");
            // With this composite key, rows that share an azienda but differ in ser_buono are
            // distinct entities, and change tracking rejects two instances with the same pair in
            // one context.
            modelBuilder.Entity<BuoniLW>().HasKey(table => new { table.azienda, table.ser_buono });
        }
    }
}
