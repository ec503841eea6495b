/*
 * Maps two different entity types, Commessa and CommesseVT, onto the same API_COMMESSE view, each
 * in its own context with a DbSet named Comm. Each context builds a separate model, so the two
 * mappings of one view never meet in a single model.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_COMMESSE_APP_DbContext : DbContext
    {
        public DbSet<Commessa> Comm { get; set; }
        public VT_COMMESSE_APP_DbContext(DbContextOptions<VT_COMMESSE_APP_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }

    }

    public class VT_COMMESSE_DbContext : DbContext
    {
        public DbSet<CommesseVT> Comm { get; set; }
        public VT_COMMESSE_DbContext(DbContextOptions<VT_COMMESSE_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CommesseVT>().ToView("API_COMMESSE");
        }

    }
}
