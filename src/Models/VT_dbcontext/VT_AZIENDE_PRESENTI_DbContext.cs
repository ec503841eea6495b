/*
 * Maps AziendaPres onto the API_AZIENDE_PRESENTI view in its own context; EF Core leaves entities
 * mapped with ToView out of migrations, so the view must already exist in the database.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_AZIENDE_PRESENTI_DbContext : DbContext
    {
        public DbSet<AziendaPres> Aziende { get; set; }
        public VT_AZIENDE_PRESENTI_DbContext(DbContextOptions<VT_AZIENDE_PRESENTI_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaPres>().ToView("API_AZIENDE_PRESENTI");
        }

    }
}
