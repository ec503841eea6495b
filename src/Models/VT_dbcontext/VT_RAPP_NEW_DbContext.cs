/*
 * Reads the API_RAPP_NEW view as Rapp_New_View entities through Rapps, while
 * VT_RAPP_NEW_TABLE_DbContext maps Rapp_New onto the RAPP_NEW table.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_RAPP_NEW_DbContext : DbContext
    {
        public VT_RAPP_NEW_DbContext(DbContextOptions<VT_RAPP_NEW_DbContext> options) : base(options)
        {
        }

        public DbSet<Rapp_New_View> Rapps { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapp_New_View>().ToView("API_RAPP_NEW");
        }
    }
}
