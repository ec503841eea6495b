/*
 * Reads Sostituzione entities from the API_SOSTITUZIONI view through Sost. With ToView, migrations
 * neither create nor alter that view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_SOSTITUZIONI_DbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }

        public SECURITY_SOSTITUZIONI_DbContext(
            DbContextOptions<SECURITY_SOSTITUZIONI_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");


        }

    }
}
