using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    /// <summary>
    /// Mapped to a view, so EF Core never creates this object in migrations and writes through it
    /// depend on the view.
    /// </summary>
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
