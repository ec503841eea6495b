/*
 * Reads Saldiart entities, as the Saldi set, from the API_SALDIART_PREZZI view, whose name differs
 * from the entity's.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_SALDIARTDbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }

        public SICILIA_SALDIARTDbContext(DbContextOptions<SICILIA_SALDIARTDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // ToView keeps migrations from creating this view, so it must already exist.
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");
        }
    }
}
