/*
 * Exposes Sostituzione entities from the API_SOSTITUZIONI view through Sost. Because of ToView, EF
 * Core migrations leave the view out of their scope.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Velridor_dbcontext
{
    public class VELRIDOR_SOSTITUZIONIDbcontext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }

        public VELRIDOR_SOSTITUZIONIDbcontext(
            DbContextOptions<VELRIDOR_SOSTITUZIONIDbcontext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");


        }

    }
}
