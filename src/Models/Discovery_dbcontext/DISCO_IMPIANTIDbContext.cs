/*
 * Reads Impianto rows from the API_IMPIANTI view through the Impia set. Its typed options let
 * dependency injection give this context its own connection.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_IMPIANTIDbContext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }

        public DISCO_IMPIANTIDbContext(DbContextOptions<DISCO_IMPIANTIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI"); // Nome della vista nel database
        }
    }

}
