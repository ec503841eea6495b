/*
 * Reads Manprog rows from the API_MANPROG database view through the Manutenzioni set. EF Core
 * queries the view but migrations don't create it, so it must exist beforehand.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json.Serialization;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }

        public DISCO_MANPROG_TECDbContext(DbContextOptions<DISCO_MANPROG_TECDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG"); // Nome della vista nel database
        }
    }
}
