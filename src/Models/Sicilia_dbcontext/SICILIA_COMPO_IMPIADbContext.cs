/*
 * Reads Compo_Impia through the API_MICOMIMP view, while SICILIA_COMPO_IMPIA_TABLEDbContext maps
 * the LABSEMICOMIMP table as a separate entity type.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Sicilia_dbcontext
{
    public class SICILIA_COMPO_IMPIADbContext : DbContext
    {
        public DbSet<Compo_Impia> Componen { get; set; }

        public SICILIA_COMPO_IMPIADbContext(DbContextOptions<SICILIA_COMPO_IMPIADbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations leave this view alone.
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");
        }
    }
}
