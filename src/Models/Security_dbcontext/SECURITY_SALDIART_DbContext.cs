/*
 * Exposes Saldiart entities from the API_SALDIART_PREZZI view through Saldi. Being mapped with
 * ToView, it stays outside EF Core migrations.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Security_dbcontext
{
    public class SECURITY_SALDIART_DbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }

        public SECURITY_SALDIART_DbContext(
            DbContextOptions<SECURITY_SALDIART_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");


        }

    }
}
