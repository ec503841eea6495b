/*
 * Reads CC_CIWiev rows from the API_ASSCHIU view through the ccciWiev set. Migrations don't create
 * the view, so it must already exist in the database.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CC_CI_Vista_DbContext : DbContext
    {
        public DbSet<CC_CIWiev> ccciWiev { get; set; }
        public DISCO_CC_CI_Vista_DbContext(DbContextOptions<DISCO_CC_CI_Vista_DbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CC_CIWiev>().ToView("API_ASSCHIU"); // Nome della vista nel database
        }
    }

}
