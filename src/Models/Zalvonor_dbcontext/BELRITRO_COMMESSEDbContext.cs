/*
 * Reads the API_COMMESSE view as Commessa entities through Commesse, beside
 * VT_COMMESSE_TABLE_DbContext, which maps the COMMESSE table with CommesseVT_Table.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{
    public class BELRITRO_COMMESSEDbContext : DbContext
    {
        public BELRITRO_COMMESSEDbContext(DbContextOptions<BELRITRO_COMMESSEDbContext> options) : base(options)
        {
        }

        public DbSet<Commessa> Commesse { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
