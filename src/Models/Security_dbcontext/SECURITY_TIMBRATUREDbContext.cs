/*
 * Maps Timbratura to table TIMBRATURE with ToTable only. Its key is therefore taken from EF Core
 * conventions or attributes on Timbratura.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_TIMBRATUREDbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }

        public SECURITY_TIMBRATUREDbContext(
            DbContextOptions<SECURITY_TIMBRATUREDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }
    }
}
