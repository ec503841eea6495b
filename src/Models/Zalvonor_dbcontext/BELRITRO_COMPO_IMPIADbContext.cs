/*
 * Reads the API_MICOMIMP view as Compo_Impia entities through Componen;
 * BELRITRO_COMPO_IMPIA_TABLEDbContext maps the TEDESMICOMIMP table with Compo_Impia_Table, also as
 * Componen.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Zalvonor_dbcontext
{

    public class BELRITRO_COMPO_IMPIADbContext : DbContext
    {
        public BELRITRO_COMPO_IMPIADbContext(DbContextOptions<BELRITRO_COMPO_IMPIADbContext> options) : base(options)
        {
        }

        public DbSet<Compo_Impia> Componen { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");
        }
    }
}
