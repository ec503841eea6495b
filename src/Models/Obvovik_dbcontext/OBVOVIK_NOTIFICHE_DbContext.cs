/*
 * Maps Notifiche rows to the PINOTIFI table through Notif, for both reading and saving.
 */
using Microsoft.EntityFrameworkCore;
namespace DalnoVia.Models.Obvovik_dbcontext
{
    public class OBVOVIK_NOTIFICHE_DbContext : DbContext
    {
        public DbSet<Notifiche> Notif { get; set; }
        public OBVOVIK_NOTIFICHE_DbContext(DbContextOptions<OBVOVIK_NOTIFICHE_DbContext> options)
        : base(options)
        {

        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Notifiche>().ToTable("PINOTIFI");
            // Composite key: a piserial is unique only within one picodazi, and Find takes
            // picodazi first, then piserial.
            modelBuilder.Entity<Notifiche>().HasKey(table => new {
                table.picodazi,
                table.piserial
            });
        }
    }
}
