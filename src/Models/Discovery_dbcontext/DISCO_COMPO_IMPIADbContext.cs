/*
 * Reads Compo_Impia rows from the API_MICOMIMP view through Componen. Compo_Impia_Table, in its
 * own context, maps the DISCOMICOMIMP table with an explicit composite key.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_COMPO_IMPIADbContext : DbContext
    {
        public DbSet<Compo_Impia> Componen { get; set; }

        public DISCO_COMPO_IMPIADbContext(DbContextOptions<DISCO_COMPO_IMPIADbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP"); // Nome della vista nel database
        }
    }

}
