/*
 * Reads Compo_Impia entities from the API_MICOMIMP view through Componen. Being mapped with
 * ToView, the view is left out of EF Core migrations.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_COMPO_IMPIA_DbContext : DbContext
    {
        public DbSet<Compo_Impia> Componen { get; set; }

        public SECURITY_COMPO_IMPIA_DbContext(
            DbContextOptions<SECURITY_COMPO_IMPIA_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");

        }

    }
}
