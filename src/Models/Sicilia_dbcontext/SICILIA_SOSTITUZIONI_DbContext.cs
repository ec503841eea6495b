/*
 * Uses the same Sostituzione-to-API_SOSTITUZIONI mapping as SICILIA_SOSTITUZIONIDbcontext; the two
 * differ only in class name and options type.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_SOSTITUZIONI_DbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }

        public SICILIA_SOSTITUZIONI_DbContext(DbContextOptions<SICILIA_SOSTITUZIONI_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create this view.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
