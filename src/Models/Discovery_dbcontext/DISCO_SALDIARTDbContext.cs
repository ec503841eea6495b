/*
 * Reads Saldiart rows from the API_SALDIART_PREZZI view through the Saldi set. The entity name and
 * the view name differ, and only ToView links them.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_SALDIARTDbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }

        public DISCO_SALDIARTDbContext(DbContextOptions<DISCO_SALDIARTDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI"); // Nome della vista nel database
        }
    }

}
