/*
 * Reads Sostituzione rows from the API_SOSTITUZIONI view through Sost. DISCO_SOSTITUZIONIDbcontext
 * maps the same entity to a view of the same name through its own options.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Priroza_dbcontext
{
    public class CALVEBEX_SOSTITUZIONIDbcontext : DbContext
    {
        public CALVEBEX_SOSTITUZIONIDbcontext(DbContextOptions<CALVEBEX_SOSTITUZIONIDbcontext> options) : base(options)
        {
        }

        public DbSet<Sostituzione> Sost { get; set; }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI"); // Nome della vista nel database
        }
    }
}
