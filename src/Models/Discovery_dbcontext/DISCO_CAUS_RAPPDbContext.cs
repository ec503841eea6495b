/*
 * Reads Caus_Rapp rows from the API_CAUS_RAPP database view through the Causali set. Its own typed
 * options let dependency injection give this context a separate connection.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CAUS_RAPPDbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }

        public DISCO_CAUS_RAPPDbContext(DbContextOptions<DISCO_CAUS_RAPPDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP"); // Nome della vista nel database
        }
    }

}
