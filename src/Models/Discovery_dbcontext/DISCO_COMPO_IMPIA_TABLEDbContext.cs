/*
 * Maps Compo_Impia_Table entities to the DISCOMICOMIMP table, so the Componen set can insert and
 * update rows as well as query them.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;


namespace DalnoVia.Models.Discovery_dbcontext
{
    public class DISCO_COMPO_IMPIA_TABLEDbContext : DbContext
    {
        public DbSet<Compo_Impia_Table> Componen { get; set; }

        public DISCO_COMPO_IMPIA_TABLEDbContext(DbContextOptions<DISCO_COMPO_IMPIA_TABLEDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("DISCOMICOMIMP"); // Nome della tabella nel database

            // The key is cocodimp plus cprownum plus cocodazi, and Find takes the values in that
            // order. Two rows with equal values are tracked as one entity.
            modelBuilder.Entity<Compo_Impia_Table>()
                       .HasKey(table => new { table.cocodimp, table.cprownum, table.cocodazi });
        }

    }

}
