/*
 * Reads Anag rows from the API_CLIENTI view, exposed as Clienti.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_CLIENTI_DbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }
        public OBVOVIK_CLIENTI_DbContext(DbContextOptions<OBVOVIK_CLIENTI_DbContext> options)
        : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Migrations do not create this view, so it must already exist in the database.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }

    }
}
