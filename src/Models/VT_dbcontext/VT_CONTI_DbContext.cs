/*
 * Reads the API_CLIENTI view as AnagVT entities through Anag; migrations leave views mapped this
 * way alone, so the view must already exist.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    /// <summary>
    /// DBCONTEXT CLIENTI
    /// </summary>
    public class VT_CONTI_DbContext : DbContext
    {
        public VT_CONTI_DbContext(DbContextOptions<VT_CONTI_DbContext> options) : base(options)
        {
        }

        public DbSet<AnagVT> Anag { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AnagVT>().ToView("API_CLIENTI");
        }
    }

}
