using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_TIMBRATUREDbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }

        public SICILIA_TIMBRATUREDbContext(DbContextOptions<SICILIA_TIMBRATUREDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // TIMBRATURE is a table with no key set here, so Timbratura's key must come from the
            // entity's attributes or conventions. The same mapping applies in
            // OBVOVIK_TIMBRATURE_DbContext.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }
    }
}
