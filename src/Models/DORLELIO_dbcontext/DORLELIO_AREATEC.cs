/*
 * Maps database tables and views onto entity types, with one EF Core context class per entity.
 * Each context takes a DbContextOptions typed to itself, so dependency injection can register and
 * configure each context separately. EF Core builds each context's model once per type, on first
 * use, and caches it. Contexts that call ToView read from API_ views and set no key here. Contexts
 * that call ToTable name a physical table, and most of them declare a key, usually a composite one
 * whose property order sets the argument order for lookups such as Find.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.DORLELIO_dbcontext
{
    /// <summary>
    /// Maps the ChiamataSeriale entity to table DORLELIO00PINUMCHI. Each context in this file owns
    /// a single entity, so a query or save here touches only that one set and runs in its own
    /// connection and transaction.
    /// </summary>
    public class DORLELIO_CHIAMATA_SERIALE_DbContext : DbContext
    {

        /// <summary>
        /// Callers query through this property name. The table name comes from the ToTable call
        /// below, which overrides the name EF Core would otherwise derive from the DbSet.
        /// </summary>
        public DbSet<ChiamataSeriale> Seriali { get; set; }
        public DORLELIO_CHIAMATA_SERIALE_DbContext(DbContextOptions<DORLELIO_CHIAMATA_SERIALE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamataSeriale>().ToTable("DORLELIO00PINUMCHI");
            // A single-column key on piditta means one context instance can track only one entity
            // per piditta value. Attaching or adding a second instance with the same value throws
            // instead of merging.
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new {
                table.piditta
            });
        }

    }
    public class DORLELIO_CHIAMATE_DbContext : DbContext
    {

        public DbSet<Chiamate> Chiamate { get; set; }
        public DORLELIO_CHIAMATE_DbContext(DbContextOptions<DORLELIO_CHIAMATE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No key is configured, so EF Core must find one on Chiamate by convention or
            // attribute, or building the model fails on first use. View mappings are left out of
            // migrations, so API_CHIAMATE has to exist in the database already.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }

    }
    public class DORLELIO_CHIAMATE_TABLE_DbContext : DbContext
    {

        /// <summary>
        /// ChiamateTable is tracked by this context and Chiamate by the one above. Entities loaded
        /// in one context never see unsaved changes made in the other.
        /// </summary>
        public DbSet<ChiamateTable> Chi { get; set; }
        public DORLELIO_CHIAMATE_TABLE_DbContext(DbContextOptions<DORLELIO_CHIAMATE_TABLE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // The key order is chcodazi then chserial. Find therefore needs both values in that
            // order, and passing a single value throws.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new {
                table.chcodazi,
                table.chserial
            });
        }

    }
    public class DORLELIO_CHIUSURE_DbContext : DbContext
    {

        public DbSet<Chiusure> Chiusure { get; set; }
        public DORLELIO_CHIUSURE_DbContext(DbContextOptions<DORLELIO_CHIUSURE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Read-only mapping onto API_CHIUSURE. The ChiusureTable entity and the CCHIUSA table
            // are configured separately in DORLELIO_VT_CHIUSURE_DbContext.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }

    }
    public class DORLELIO_CLIENTI_DbContext : DbContext
    {

        public DbSet<Anag> Clienti { get; set; }
        public DORLELIO_CLIENTI_DbContext(DbContextOptions<DORLELIO_CLIENTI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Anag is mapped to the API_CLIENTI view. AnagTable and the DORLELIO00CONTI table have
            // their own context further down.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }

    }
    public class DORLELIO_COMMESSE_DbContext : DbContext
    {

        public DbSet<Commessa> Commesse { get; set; }
        public DORLELIO_COMMESSE_DbContext(DbContextOptions<DORLELIO_COMMESSE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }

    }
    public class DORLELIO_COMPO_IMPIA_DbContext : DbContext
    {

        public DbSet<Compo_Impia> Componen { get; set; }
        public DORLELIO_COMPO_IMPIA_DbContext(DbContextOptions<DORLELIO_COMPO_IMPIA_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Compo_Impia reads API_MICOMIMP. Table-level access to DORLELIO00MICOMIMP goes
            // through the next context and its separate Compo_Impia_Table entity.
            modelBuilder.Entity<Compo_Impia>().ToView("API_MICOMIMP");
        }

    }
    public class DORLELIO_COMPO_IMPIA_TABLE_DbContext : DbContext
    {

        public DbSet<Compo_Impia_Table> Componen { get; set; }
        public DORLELIO_COMPO_IMPIA_TABLE_DbContext(DbContextOptions<DORLELIO_COMPO_IMPIA_TABLE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Compo_Impia_Table>().ToTable("DORLELIO00MICOMIMP");
            // The three-part key is cocodimp, cprownum, cocodazi, in that order. Two rows with the
            // same cocodimp and cprownum but different cocodazi are distinct entities. A lookup is
            // Find(cocodimp, cprownum, cocodazi).
            modelBuilder.Entity<Compo_Impia_Table>().HasKey(table => new {
                table.cocodimp,
                table.cprownum,
                table.cocodazi
            });
        }

    }
    public class DORLELIO_CPWARN_DbContext : DbContext
    {

        public DbSet<Prog2> Progressivi { get; set; }
        public DORLELIO_CPWARN_DbContext(DbContextOptions<DORLELIO_CPWARN_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // cpwarn is also mapped in LORMEDEX_CHIAMATA_PROG_DbContext, with the same tablecode
            // and warncode key but through the Prog entity. Which database each context reaches
            // depends only on how its options are registered.
            modelBuilder.Entity<Prog2>().ToTable("cpwarn");
            modelBuilder.Entity<Prog2>().HasKey(table => new {
                table.tablecode,
                table.warncode
            });
        }

    }
    public class DORLELIO_IMPIANTI_DbContext : DbContext
    {

        public DbSet<Impianto> Impia { get; set; }
        public DORLELIO_IMPIANTI_DbContext(DbContextOptions<DORLELIO_IMPIANTI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Impianto reads API_IMPIANTI with no key set here. ImpiantoTable maps the MIMPIANTI
            // table in DORLELIO_VT_IMPIANTI_DbContext.
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }

    }
    public class DORLELIO_MAGAZZINI_DbContext : DbContext
    {

        public DbSet<Magazzini> Magaz { get; set; }
        public DORLELIO_MAGAZZINI_DbContext(DbContextOptions<DORLELIO_MAGAZZINI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Magazzini>().ToTable("DORLELIO00MAGAZZIN");
            // mgcodmag alone identifies a row, so each warehouse code can be tracked once per
            // context instance.
            modelBuilder.Entity<Magazzini>().HasKey(table => new {
                table.mgcodmag
            });
        }

    }
    public class DORLELIO_MAG_NEW_DbContext : DbContext
    {

        public DbSet<Mag_New> Mag { get; set; }
        public DORLELIO_MAG_NEW_DbContext(DbContextOptions<DORLELIO_MAG_NEW_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Mag_New>().ToTable("DORLELIO00MAG_NEW");
            // Rows are keyed by seriale_rapportino plus riga, so one seriale_rapportino can hold
            // many riga values. For example, (S, 1) and (S, 2) are two entities, while adding (S,
            // 1) twice to one context throws.
            modelBuilder.Entity<Mag_New>().HasKey(table => new {
                table.seriale_rapportino,
                table.riga
            });
        }

    }
    public class DORLELIO_MANPROG_TEC_DbContext : DbContext
    {

        public DbSet<Manprog> Manutenzioni { get; set; }
        public DORLELIO_MANPROG_TEC_DbContext(DbContextOptions<DORLELIO_MANPROG_TEC_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Manprog is read from API_MANPROG and has no key configured here, so EF Core relies
            // on conventions or attributes on the entity.
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }

    }
    public class DORLELIO_PAGAM_DbContext : DbContext
    {

        public DbSet<Pagam> Pagamenti { get; set; }
        public DORLELIO_PAGAM_DbContext(DbContextOptions<DORLELIO_PAGAM_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }

    }
    public class DORLELIO_PRESE_DbContext : DbContext
    {

        public DbSet<Prese> Prese { get; set; }
        public DORLELIO_PRESE_DbContext(DbContextOptions<DORLELIO_PRESE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Prese>().ToTable("PIPRESA");
            // Four-part key: picodazi, pimpianto, picodint, pidatman. EF Core refuses to modify a
            // key property on a tracked entity, so changing any of these values, such as pidatman,
            // means removing the entity and adding a new one.
            modelBuilder.Entity<Prese>().HasKey(table => new {
                table.picodazi,
                table.pimpianto,
                table.picodint,
                table.pidatman
            });
        }

    }
    public class DORLELIO_RAPPORTINI_DbContext : DbContext
    {

        public DbSet<Rapportino> rapp { get; set; }
        public DORLELIO_RAPPORTINI_DbContext(DbContextOptions<DORLELIO_RAPPORTINI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Rapportino>().ToView("API_RAPPORTINI");
        }

    }
    public class DORLELIO_RAPP_NEW_DbContext : DbContext
    {

        public DbSet<Rapp_New> Rapps { get; set; }

        public DORLELIO_RAPP_NEW_DbContext(DbContextOptions<DORLELIO_RAPP_NEW_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // No HasKey call here, unlike most table mappings in this file. Rapp_New must supply a
            // key by convention, such as a property named Id or Rapp_NewId, or by attribute, or
            // the model fails to build when the context is first used.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }

    }
    public class DORLELIO_SALDIART_DbContext : DbContext
    {
        public DbSet<Saldiart> Saldi { get; set; }

        public DORLELIO_SALDIART_DbContext(DbContextOptions<DORLELIO_SALDIART_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The view name API_SALDIART_PREZZI differs from both the entity name and the DbSet
            // name Saldi. Only this ToView call ties them together.
            modelBuilder.Entity<Saldiart>().ToView("API_SALDIART_PREZZI");
        }

    }
    public class DORLELIO_SOSTITUZIONI_DbContext : DbContext
    {

        public DbSet<Sostituzione> Sost { get; set; }
        public DORLELIO_SOSTITUZIONI_DbContext(DbContextOptions<DORLELIO_SOSTITUZIONI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sostituzione is mapped to the API_SOSTITUZIONI view with no key set here.
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }

    }
    public class DORLELIO_STO_IMP_DbContext : DbContext
    {

        public DbSet<Sto_Imp> StoImp { get; set; }
        public DORLELIO_STO_IMP_DbContext(DbContextOptions<DORLELIO_STO_IMP_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Sto_Imp reads API_STO_IMP, and Sto_Rapp in the next context reads API_STO_RAPP.
            // Neither mapping sets a key.
            modelBuilder.Entity<Sto_Imp>().ToView("API_STO_IMP");
        }

    }
    public class DORLELIO_STO_RAPP_DbContext : DbContext
    {

        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public DORLELIO_STO_RAPP_DbContext(DbContextOptions<DORLELIO_STO_RAPP_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }

    }
    public class DORLELIO_TECNICI_DbContext : DbContext
    {

        public DbSet<Tecnici> Tecnici { get; set; }
        public DORLELIO_TECNICI_DbContext(DbContextOptions<DORLELIO_TECNICI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // API_TECNICI is read through Tecnici. The TECNICI table is mapped by
            // DORLELIO_VT_TECNICI_DbContext under TecniciTable, with a key of tccodazi and
            // tccodice.
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }

    }
    public class DORLELIO_TIMBRATURE_DbContext : DbContext {

        public DbSet<Timbratura> Timbr { get; set; }
        public DORLELIO_TIMBRATURE_DbContext(DbContextOptions<DORLELIO_TIMBRATURE_DbContext> options) : base(options) {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder) {


            // As with RAPP_NEW, no key is declared for TIMBRATURE, so Timbratura must carry one by
            // convention or attribute for the model to build.
            modelBuilder.Entity<Timbratura>().ToTable("TIMBRATURE");
        }
    }
    public class DORLELIO_VT_ANAG_DbContext : DbContext
    {

        public DbSet<AnagTable> Anagtable { get; set; }
        public DORLELIO_VT_ANAG_DbContext(DbContextOptions<DORLELIO_VT_ANAG_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AnagTable>().ToTable("DORLELIO00CONTI");
            // The key order is antipcon then ancodice, so a lookup is Find(antipcon, ancodice).
            // The same ancodice under two antipcon values gives two separate entities.
            modelBuilder.Entity<AnagTable>().HasKey(table => new {
                table.antipcon,
                table.ancodice
            });
        }

    }
    public class DORLELIO_VT_CHIUSURE_DbContext : DbContext
    {

        public DbSet<ChiusureTable> Chiutable { get; set; }
        public DORLELIO_VT_CHIUSURE_DbContext(DbContextOptions<DORLELIO_VT_CHIUSURE_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ChiusureTable>().ToTable("CCHIUSA");
            // The key is cccodazi plus cccodice, and both are required for Find.
            modelBuilder.Entity<ChiusureTable>().HasKey(table => new {
                table.cccodazi,
                table.cccodice
            });
        }

    }
    public class DORLELIO_VT_IMPIANTI_DbContext : DbContext
    {

        public DbSet<ImpiantoTable> Imptable { get; set; }
        public DORLELIO_VT_IMPIANTI_DbContext(DbContextOptions<DORLELIO_VT_IMPIANTI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ImpiantoTable>().ToTable("MIMPIANTI");
            // The key is imcodazi plus imcodimp. An imcodimp value repeats across imcodazi values
            // without clashing.
            modelBuilder.Entity<ImpiantoTable>().HasKey(table => new {
                table.imcodazi,
                table.imcodimp
            });
        }

    }
    public class DORLELIO_VT_TECNICI_DbContext : DbContext
    {

        public DbSet<TecniciTable> Tectable { get; set; }
        public DORLELIO_VT_TECNICI_DbContext(DbContextOptions<DORLELIO_VT_TECNICI_DbContext> options) : base(options)
        {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<TecniciTable>().ToTable("TECNICI");
            // The key is tccodazi plus tccodice, in that order for Find.
            modelBuilder.Entity<TecniciTable>().HasKey(table => new {
                table.tccodazi,
                table.tccodice
            });
        }

    }
}
