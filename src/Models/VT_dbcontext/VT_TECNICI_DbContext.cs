/*
 * Reads the API_TECNICI view as Tecnici entities through the Tecnici set, while
 * VT_TECNICI_TABLE_DbContext maps TecniciTable onto the TECNICI table.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.VT_dbcontext
{
    public class VT_TECNICI_DbContext : DbContext
    {
        public VT_TECNICI_DbContext(DbContextOptions<VT_TECNICI_DbContext> options) : base(options)
        {
        }
        public DbSet<Tecnici> Tecnici { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder) 
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}
