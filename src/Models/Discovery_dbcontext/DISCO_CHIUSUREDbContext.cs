/*
 * Reads Chiusure rows from the API_CHIUSURE view through the Chiusure set. The Chiusure property
 * names must match the view's columns unless the entity maps them otherwise.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CHIUSUREDbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }

        public DISCO_CHIUSUREDbContext(DbContextOptions<DISCO_CHIUSUREDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE"); // Nome della vista nel database
        }
    }
}
