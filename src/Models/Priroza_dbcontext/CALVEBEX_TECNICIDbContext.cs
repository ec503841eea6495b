/*
 * Reads Tecnici rows from the API_TECNICI view. DISCO_TECNICIDbContext shares the Tecnici entity,
 * so a column change in either view affects both contexts.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Priroza_dbcontext
{
    public class CALVEBEX_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }

        public CALVEBEX_TECNICIDbContext(DbContextOptions<CALVEBEX_TECNICIDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI"); // Nome della vista nel database
        }
    }
}
