/*
 * Exposes the API_CAUS_RAPP view as Caus_Rapp entities through Causali. Because it is mapped with
 * ToView, EF Core migrations neither create nor alter that view.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.DORLELIO_dbcontext
{
    public class DORLELIO_CAUS_RAPP_DbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }

        public DORLELIO_CAUS_RAPP_DbContext(
            DbContextOptions<DORLELIO_CAUS_RAPP_DbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");


        }

    }
}
