/*
 * Declares Entity Framework Core contexts that each expose one DbSet. Each DbSet's entity type is
 * mapped in OnModelCreating either to a database view with ToView or to a table with ToTable. No
 * context configures relationships, so each works on its own, and a caller that needs rows from
 * two of them uses both. Most table mappings declare a composite primary key with HasKey; no view
 * mapping here declares one. That key decides how EF Core tracks instances and the order of the
 * values passed to Find. Every constructor takes options typed to its own context, so each context
 * is registered and configured separately.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace DalnoVia.Models.Evredex_dbcontext
{
    /// <summary>
    /// Read-only shape of installations, taken from a view rather than from the MIMPIANTI table
    /// that LORMEDEX_VT_IMPIANTI_DbContext maps.
    /// </summary>
    public class LORMEDEX_IMPIANTIDbContext : DbContext
    {
        /// <summary>
        /// The null-forgiving initializer only silences nullable warnings; the DbContext base
        /// constructor assigns this set before it is used.
        /// </summary>
        public DbSet<Impianto> Impia { get; set; } = null!;
        /// <summary>
        /// The options are generic over this context, so dependency injection can hold a separate
        /// provider and connection setup for each context in this file without them colliding.
        /// </summary>
        public LORMEDEX_IMPIANTIDbContext(DbContextOptions<LORMEDEX_IMPIANTIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // EF Core migrations neither create nor alter a view mapped with ToView, so a column
            // change in API_IMPIANTI has to be made in the database and mirrored in Impianto by
            // hand.
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; } = null!;
        public LORMEDEX_MANPROG_TECDbContext(DbContextOptions<LORMEDEX_MANPROG_TECDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Manprog rows come only from the API_MANPROG view; this context maps no table for
            // them.
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_NOTIFICHEDbContext : DbContext
    {
        public DbSet<Notifiche> Notif { get; set; } = null!;
        public LORMEDEX_NOTIFICHEDbContext(DbContextOptions<LORMEDEX_NOTIFICHEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Notification rows are mapped straight to the PINOTIFI table, not to a view.
            modelBuilder.Entity<Notifiche>().ToTable("PINOTIFI");
            // Two-part key (picodazi, piserial): Find needs both values in this order, and
            // attaching a second instance with a pair already tracked by the same context instance
            // throws.
            modelBuilder.Entity<Notifiche>().HasKey(table => new
            {
                table.picodazi,
                table.piserial,
            });
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; } = null!;
        public LORMEDEX_PAGAMDbContext(DbContextOptions<LORMEDEX_PAGAMDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Pagam is query-only here, backed by the API_PAGAMENTI view.
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; } = null!;
        public LORMEDEX_PRESEDbContext(DbContextOptions<LORMEDEX_PRESEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // Four-part key, so Find must get exactly four values in the order picodazi,
            // pimpianto, picodint, pidatman. Two rows count as the same entity only when all four
            // match.
            modelBuilder.Entity<Prese>().HasKey(table => new
            {
                table.picodazi,
                table.pimpianto,
                table.picodint,
                table.pidatman,
            });
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; } = null!;
        public LORMEDEX_RAPPORTINIDbContext(DbContextOptions<LORMEDEX_RAPPORTINIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The DbSet is named rapp, but the rows come from the API_RAPPORTINI view.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");

        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; } = null!;
        public LORMEDEX_RAPP_NEWDbContext(DbContextOptions<LORMEDEX_RAPP_NEWDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is configured in this method, unlike the other ToTable mappings here, so any
            // key for Rapp_New has to come from the Rapp_New type itself.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_SOSTITUZIONIDbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; } = null!;
        public LORMEDEX_SOSTITUZIONIDbContext(DbContextOptions<LORMEDEX_SOSTITUZIONIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sostituzione is read from the API_SOSTITUZIONI view.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; } = null!;
        public LORMEDEX_STO_RAPPDbContext(DbContextOptions<LORMEDEX_STO_RAPPDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sto_Rapp is read from the API_STO_RAPP view.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; } = null!;
        public LORMEDEX_TECNICIDbContext(DbContextOptions<LORMEDEX_TECNICIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Technicians are read from the view API_TECNICI. The writable TECNICI table is mapped
            // separately in LORMEDEX_VT_TECNICI_DbContext.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_VT_ANAG_DbContext : DbContext
    {
        public DbSet<AnagTable> Anagtable { get; set; } = null!;
        public LORMEDEX_VT_ANAG_DbContext(DbContextOptions<LORMEDEX_VT_ANAG_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // AnagTable is mapped to the MARROCONTI table for writes.
            modelBuilder.Entity<AnagTable>().ToTable("MARROCONTI");
            // Key order is antipcon then ancodice; Find takes them in that order.
            modelBuilder.Entity<AnagTable>().HasKey(table => new
            {
                table.antipcon,
                table.ancodice,
            });
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_VT_CHIUSURE_DbContext : DbContext
    {
        public DbSet<ChiusureTable> Chiutable { get; set; } = null!;
        public LORMEDEX_VT_CHIUSURE_DbContext(DbContextOptions<LORMEDEX_VT_CHIUSURE_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiusureTable>().ToTable("CCHIUSA");
            // Key (cccodazi, cccodice) on CCHIUSA; a pair already tracked in one context instance
            // cannot be attached again.
            modelBuilder.Entity<ChiusureTable>().HasKey(table => new
            {
                table.cccodazi,
                table.cccodice,
            });
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    public class LORMEDEX_VT_IMPIANTI_DbContext : DbContext
    {
        public DbSet<ImpiantoTable> Imptable { get; set; } = null!;
        public LORMEDEX_VT_IMPIANTI_DbContext(DbContextOptions<LORMEDEX_VT_IMPIANTI_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // MIMPIANTI is the writable installation table, keyed by (imcodazi, imcodimp). Reads
            // by the API usually go through the API_IMPIANTI view mapped in
            // LORMEDEX_IMPIANTIDbContext.
            modelBuilder.Entity<ImpiantoTable>().ToTable("MIMPIANTI");
            modelBuilder.Entity<ImpiantoTable>().HasKey(table => new
            {
                table.imcodazi,
                table.imcodimp,
            });
        }
    }
}

namespace DalnoVia.Models.Evredex_dbcontext
{
    /// <summary>
    /// The table side of technicians: entities of TecniciTable loaded here are tracked and can be
    /// saved, unlike Tecnici rows read from the view.
    /// </summary>
    public class LORMEDEX_VT_TECNICI_DbContext : DbContext
    {
        public DbSet<TecniciTable> Tectable { get; set; } = null!;
        public LORMEDEX_VT_TECNICI_DbContext(DbContextOptions<LORMEDEX_VT_TECNICI_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<TecniciTable>().ToTable("TECNICI");
            // Key (tccodazi, tccodice); Find takes tccodazi first.
            modelBuilder.Entity<TecniciTable>().HasKey(table => new
            {
                table.tccodazi,
                table.tccodice,
            });
        }
    }
}
