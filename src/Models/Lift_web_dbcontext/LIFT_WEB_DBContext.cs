/*
 * Declares Entity Framework Core contexts for a second database, each exposing one DbSet mapped in
 * OnModelCreating to a view through ToView or to a table through ToTable. Several contexts map
 * entity types of the same names to the same views or tables as the LORMEDEX contexts: Impianto,
 * Manprog, Pagam, Prese, Rapportino, Rapp_New, Sostituzione, Tecnici and Sto_Rapp. For those, the
 * context chosen decides which database is read. Most table mappings set composite keys with
 * HasKey, which fix identity tracking and the value order for Find. Two contexts map the same
 * cpwarn table through different entity types, and separate context instances keep separate change
 * trackers. An edit made through one therefore does not refresh rows already loaded in the other.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.Json.Serialization;
using DalnoVia.Models;

namespace DalnoVia.Models.Lift_web_dbcontext
{
    /// <summary>
    /// Maps the PIAZIRIF table through AziendaRif.
    /// </summary>
    public class LIFT_WEB_AZIENDARIF_DbContext : DbContext
    {
        public DbSet<AziendaRif> Azi { get; set; } = null!;
        public LIFT_WEB_AZIENDARIF_DbContext(DbContextOptions<LIFT_WEB_AZIENDARIF_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AziendaRif>().ToTable("PIAZIRIF");
            // Three-part key; Find takes piazihoc, picodtec, pirifazi in that order, and all three
            // must match for two rows to be the same entity.
            modelBuilder.Entity<AziendaRif>().HasKey(table => new
            {
                table.piazihoc,
                table.picodtec,
                table.pirifazi,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_BUONI_DbContext : DbContext
    {
        public DbSet<BuoniLW> buoni { get; set; } = null!;
        public LIFT_WEB_BUONI_DbContext(DbContextOptions<LIFT_WEB_BUONI_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BuoniLW>().ToTable("BUONI");
            // Key (azienda, ser_buono) on BUONI; Find needs both, azienda first.
            modelBuilder.Entity<BuoniLW>().HasKey(table => new
            {
                table.azienda,
                table.ser_buono,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_CAUS_RAPPDbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; } = null!;
        public LIFT_WEB_CAUS_RAPPDbContext(DbContextOptions<LIFT_WEB_CAUS_RAPPDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Caus_Rapp is mapped only to the API_CAUS_RAPP view, so this context has no table to
            // write to.
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    /// <summary>
    /// One of two contexts mapping cpwarn; this one uses the Prog entity type, and
    /// LIFT_WEB_CPWARN_DbContext uses Prog2.
    /// </summary>
    public class LIFT_WEB_CHIAMATA_PROG_DbContext : DbContext
    {
        public DbSet<Prog> Progressivi { get; set; } = null!;
        public LIFT_WEB_CHIAMATA_PROG_DbContext(DbContextOptions<LIFT_WEB_CHIAMATA_PROG_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            // Key (tablecode, warncode), the same key that LIFT_WEB_CPWARN_DbContext declares for
            // Prog2.
            modelBuilder.Entity<Prog>().HasKey(table => new
            {
                table.tablecode,
                table.warncode,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; } = null!;
        public LIFT_WEB_CHIAMATEDbContext(DbContextOptions<LIFT_WEB_CHIAMATEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Chiamate is read from the API_CHIAMATE view; the CHIAMATE table is mapped with its
            // own entity type in LIFT_WEB_CHIAMATE_TABLE_DbContext.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_CHIAMATE_TABLE_DbContext : DbContext
    {
        public DbSet<ChiamateTable> Chi { get; set; } = null!;
        public LIFT_WEB_CHIAMATE_TABLE_DbContext(DbContextOptions<LIFT_WEB_CHIAMATE_TABLE_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // Key (chcodazi, chserial); Find takes chcodazi first.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new
            {
                table.chcodazi,
                table.chserial,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_CHIUSUREDbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; } = null!;
        public LIFT_WEB_CHIUSUREDbContext(DbContextOptions<LIFT_WEB_CHIUSUREDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Chiusure is read from the API_CHIUSURE view.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_CLIENTIDbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; } = null!;
        public LIFT_WEB_CLIENTIDbContext(DbContextOptions<LIFT_WEB_CLIENTIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The entity type is Anag and the DbSet is Clienti, backed by the API_CLIENTI view.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_COMMESSEDbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; } = null!;
        public LIFT_WEB_COMMESSEDbContext(DbContextOptions<LIFT_WEB_COMMESSEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Commessa is read from the API_COMMESSE view.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_COMPO_IMPIADbContext : DbContext
    {
        public DbSet<Compo_Impia> Componen { get; set; } = null!;
        public LIFT_WEB_COMPO_IMPIADbContext(DbContextOptions<LIFT_WEB_COMPO_IMPIADbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Compo_Impia reads the API_MICOMIMP view; the table behind it for writes is mapped
            // with Compo_Impia_Table in LIFT_WEB_COMPO_IMPIA_TABLEDbContext.
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_COMPO_IMPIA_TABLEDbContext : DbContext
    {
        public DbSet<Compo_Impia_Table> Componen { get; set; } = null!;
        public LIFT_WEB_COMPO_IMPIA_TABLEDbContext(DbContextOptions<LIFT_WEB_COMPO_IMPIA_TABLEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("DEMOMICOMIMP");
            // Key order is cocodimp, cprownum, cocodazi, so Find takes cocodazi last. Passing the
            // values in the order of the table's column names would look up the wrong row or fail
            // on type.
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new
            {
                table.cocodimp,
                table.cprownum,
                table.cocodazi,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    /// <summary>
    /// Second mapping of cpwarn, through Prog2. Rows tracked here and in
    /// LIFT_WEB_CHIAMATA_PROG_DbContext are separate objects even for the same key.
    /// </summary>
    public class LIFT_WEB_CPWARN_DbContext : DbContext
    {
        public DbSet<Prog2> Progressivi { get; set; } = null!;
        public LIFT_WEB_CPWARN_DbContext(DbContextOptions<LIFT_WEB_CPWARN_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            // Same (tablecode, warncode) key as the Prog mapping.
            modelBuilder.Entity<Prog2>().HasKey(table => new
            {
                table.tablecode,
                table.warncode,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_IMPIANTIDbContext : DbContext
    {
        /// <summary>
        /// Property name Impia matches LORMEDEX_IMPIANTIDbContext, so code can query either context
        /// the same way.
        /// </summary>
        public DbSet<Impianto> Impia { get; set; } = null!;
        public LIFT_WEB_IMPIANTIDbContext(DbContextOptions<LIFT_WEB_IMPIANTIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Maps the same API_IMPIANTI view as LORMEDEX_IMPIANTIDbContext, but on this database.
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_MAGAZZINIDbContext : DbContext
    {
        public DbSet<Magazzini> Magaz { get; set; } = null!;
        public LIFT_WEB_MAGAZZINIDbContext(DbContextOptions<LIFT_WEB_MAGAZZINIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("DEMOMAGAZZIN");
            // HasKey is used even for a single column, so the key does not depend on EF Core's
            // naming conventions for mgcodmag.
            modelBuilder.Entity<Magazzini>().HasKey(table => new
            {
                table.mgcodmag,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_MAG_NEWDbContext : DbContext
    {
        public DbSet<Mag_New> Mag { get; set; } = null!;
        public LIFT_WEB_MAG_NEWDbContext(DbContextOptions<LIFT_WEB_MAG_NEWDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("DEMOMAG_NEW");
            // Key (seriale_rapportino, riga); Find takes seriale_rapportino first, then riga.
            modelBuilder.Entity<Mag_New>().HasKey(table => new
            {
                table.seriale_rapportino,
                table.riga,
            });
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_MANPROG_TECDbContext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; } = null!;
        public LIFT_WEB_MANPROG_TECDbContext(DbContextOptions<LIFT_WEB_MANPROG_TECDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Manprog is read from the API_MANPROG view in this database.
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; } = null!;
        public LIFT_WEB_PAGAMDbContext(DbContextOptions<LIFT_WEB_PAGAMDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Pagam is read from the API_PAGAMENTI view in this database.
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_PRESEDbContext : DbContext
    {
        public DbSet<Prese> Prese { get; set; } = null!;
        public LIFT_WEB_PRESEDbContext(DbContextOptions<LIFT_WEB_PRESEDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Same PRESA mapping and four-part key as in LORMEDEX_PRESEDbContext.
            modelBuilder.Entity<Prese>().ToTable("PRESA");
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

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_RAPPORTINIDbContext : DbContext
    {
        public DbSet<Rapportino> rapp { get; set; } = null!;
        public LIFT_WEB_RAPPORTINIDbContext(DbContextOptions<LIFT_WEB_RAPPORTINIDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Rapportino is read from the API_RAPPORTINI view in this database.
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");

        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_RAPP_NEWDbContext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; } = null!;
        public LIFT_WEB_RAPP_NEWDbContext(DbContextOptions<LIFT_WEB_RAPP_NEWDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is configured in this method, so any key for Rapp_New comes from the Rapp_New
            // type itself, as in LORMEDEX_RAPP_NEWDbContext.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_SALDIARTDbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; } = null!;
        public LIFT_WEB_SALDIARTDbContext(DbContextOptions<LIFT_WEB_SALDIARTDbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The Saldiart type reads the API_SALDIART_PREZZI view.
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_SOSTITUZIONI_DbContext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; } = null!;
        public LIFT_WEB_SOSTITUZIONI_DbContext(DbContextOptions<LIFT_WEB_SOSTITUZIONI_DbContext> options) : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sostituzione is read from the API_SOSTITUZIONI view in this database.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}

namespace DalnoVia.Models.Lift_web_dbcontext
{
    public class LIFT_WEB_TECNICIDbContext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }
        public LIFT_WEB_TECNICIDbContext(DbContextOptions<LIFT_WEB_TECNICIDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Tecnici is read from the API_TECNICI view.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }

    public class LIFT_WEB_STO_RAPPDbContext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public LIFT_WEB_STO_RAPPDbContext(DbContextOptions<LIFT_WEB_STO_RAPPDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sto_Rapp is read from the API_STO_RAPP view, the same view
            // LORMEDEX_STO_RAPPDbContext uses on its own database.
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }

    public class LIFT_WEB_TIMBRATUREDbContext : DbContext
    {
        public DbSet<Timbratura> Timbr { get; set; }
        public LIFT_WEB_TIMBRATUREDbContext(DbContextOptions<LIFT_WEB_TIMBRATUREDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // TIMBRATURE is a table mapping without HasKey in this method, so any key for
            // Timbratura comes from the Timbratura type itself.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }
    }

    public class LIFT_WEB_STO_IMPDbContext : DbContext
    {
        public DbSet<Sto_Imp> StoImp { get; set; }
        public LIFT_WEB_STO_IMPDbContext(DbContextOptions<LIFT_WEB_STO_IMPDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sto_Imp is read from the API_STO_IMP view and has no table mapping in this file.
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");
        }
    }
}
