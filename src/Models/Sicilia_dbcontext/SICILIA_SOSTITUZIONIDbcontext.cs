/*
 * Reads Sostituzione from the API_SOSTITUZIONI view; SICILIA_SOSTITUZIONI_DbContext, spelled with
 * an underscore, maps the same entity to the same view under a separate options type.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_SOSTITUZIONIDbcontext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }

        public SICILIA_SOSTITUZIONIDbcontext(DbContextOptions<SICILIA_SOSTITUZIONIDbcontext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view must already exist, because migrations do not create it.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
