/*
 * Maps a second set of EF Core contexts, each holding one entity and configured through its own
 * typed options. Five contexts read API_ views and set no key. The tables cpwarn, CHIAMATE and
 * MARROPINUMCHI get explicit keys. EF Core builds and caches each context's model once per type,
 * so the mapping below applies to every instance of that context.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Evredex_dbcontext
{
    /// <summary>
    /// Contexts in this file have their own DbContextOptions types. This lets them be registered
    /// against a different connection string from the DORLELIO contexts while mapping the same view
    /// and table names.
    /// </summary>
    public class LORMEDEX_CAUS_RAPPDbcontext : DbContext {

        public DbSet<Caus_Rapp> Causali { get; set; }

        public LORMEDEX_CAUS_RAPPDbcontext(DbContextOptions<LORMEDEX_CAUS_RAPPDbcontext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // No key is configured, so Caus_Rapp must provide one by convention or attribute, or
            // the model fails on first use. Migrations leave view mappings alone, so API_CAUS_RAPP
            // has to exist already.
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }


    }

    public class LORMEDEX_CHIAMATA_PROG_DbContext : DbContext {

        public DbSet<Prog> Progressivi { get; set; }

        public LORMEDEX_CHIAMATA_PROG_DbContext(DbContextOptions<LORMEDEX_CHIAMATA_PROG_DbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // Prog maps cpwarn with tablecode then warncode as its key, so Find takes (tablecode,
            // warncode) in that order. A second row with the same pair cannot be tracked in one
            // context instance.
            modelBuilder.Entity<Prog>().ToTable("cpwarn");
            modelBuilder.Entity<Prog>().HasKey(table => new {
                table.tablecode,
                table.warncode
            });
        }


    }

    public class LORMEDEX_CHIAMATA_SERIALE_DbContext : DbContext {

        /// <summary>
        /// Seriali has one row per piditta value, given the key set below.
        /// </summary>
        public DbSet<ChiamataSeriale> Seriali { get; set; }
        public LORMEDEX_CHIAMATA_SERIALE_DbContext(DbContextOptions<LORMEDEX_CHIAMATA_SERIALE_DbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // The shape and single piditta key are the same as the DORLELIO mapping, but the table
            // name here is MARROPINUMCHI instead.
            modelBuilder.Entity<ChiamataSeriale>().ToTable("MARROPINUMCHI");
            modelBuilder.Entity<ChiamataSeriale>().HasKey(table => new {
                table.piditta
            
            });
        }

    }
    public class LORMEDEX_CHIAMATEDbContext : DbContext {

        public DbSet<Chiamate> Chiamate { get; set; }
        public LORMEDEX_CHIAMATEDbContext(DbContextOptions<LORMEDEX_CHIAMATEDbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // API_CHIAMATE is read through Chiamate with no key declared here. Table writes go
            // through LORMEDEX_CHIAMATE_TABLE_DbContext with the ChiamateTable entity.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }

    }

    public class LORMEDEX_CHIAMATE_TABLE_DbContext : DbContext {

        public DbSet<ChiamateTable> Chi { get; set; }
        public LORMEDEX_CHIAMATE_TABLE_DbContext(DbContextOptions<LORMEDEX_CHIAMATE_TABLE_DbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            modelBuilder.Entity<ChiamateTable>().ToTable("CHIAMATE");
            // The composite key is chcodazi plus chserial, as in the DORLELIO CHIAMATE mapping, so
            // key lookups need both values.
            modelBuilder.Entity<ChiamateTable>().HasKey(table => new {
                table.chcodazi,
                table.chserial
            });
        }

    }
    public class LORMEDEX_CHIUSUREDbContext : DbContext {

        public DbSet<Chiusure> Chiusure { get; set; }
        public LORMEDEX_CHIUSUREDbContext(DbContextOptions<LORMEDEX_CHIUSUREDbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // API_CHIUSURE is read without a key set here.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }

    }
    public class LORMEDEX_CLIENTIDbContext : DbContext {

        public DbSet<Anag> Clienti { get; set; }
        public LORMEDEX_CLIENTIDbContext(DbContextOptions<LORMEDEX_CLIENTIDbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // Anag reads API_CLIENTI, relying on the entity class for its key.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }

    }

    public class LORMEDEX_COMMESSEDbContext : DbContext {

        public DbSet<Commessa> Commesse { get; set; }

        public LORMEDEX_COMMESSEDbContext(DbContextOptions<LORMEDEX_COMMESSEDbContext> options) : base(options) {

        }
        protected
           override void OnModelCreating(ModelBuilder modelBuilder) {
            // Commessa reads API_COMMESSE. As with the other view mappings, no key is configured
            // in this method.
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }

    }
}
