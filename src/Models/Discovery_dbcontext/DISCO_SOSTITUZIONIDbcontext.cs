using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    /// <summary>
    /// Context over the API_SOSTITUZIONI view. It shares Sostituzione with the Priroza context, so
    /// both views must expose matching columns.
    /// </summary>
    public class DISCO_SOSTITUZIONIDbcontext : DbContext
    {
        public DISCO_SOSTITUZIONIDbcontext(DbContextOptions<DISCO_SOSTITUZIONIDbcontext> options) : base(options)
        {
        }

        public DbSet<Sostituzione> Sost { get; set; }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI"); // Nome della vista nel database
        }
    }
}
