/*
 * Maps Timbratura to the TIMBRATURE table in whichever database the typed constructor options
 * select.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_TIMBRATURE_DbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }

        public OBVOVIK_TIMBRATURE_DbContext(DbContextOptions<OBVOVIK_TIMBRATURE_DbContext> options) : base(options)
        {
        }


        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Unlike ToView, ToTable lets migrations run for this context create and alter
            // TIMBRATURE.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }
    }
}
