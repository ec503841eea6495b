/*
 * Reads Anag entities from the API_CLIENTI view through the Clienti set. The set and the entity
 * have different names, and only the view name decides where queries go.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_CLIENTIDbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }

        public DISCO_CLIENTIDbContext(DbContextOptions<DISCO_CLIENTIDbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI"); // Nome della vista nel database
        }
    }

}
