/*
 * Twelve contexts on the BRIROVIA connection string. Startup keeps the text before the first
 * underscore of each type name, so BRIROVIA_SOSTITUZIONIDbContext and BRIROVIA_TECNICI_Dbcontext
 * both resolve to it, whatever the namespace or heading says. Their sets and mappings match the
 * QUANEVO contexts one for one: ten views named API_..., plus the tables RAPP_NEW and PRESA, the
 * latter with a four-column key. A context is registered only if the controller's constructor
 * takes it.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Telvelio_dbcontext
{
    // Contexts of the Telvelio company (tenant GITSR), mapped as the other companies' views and tables.
    public class BRIROVIA_TECNICI_Dbcontext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }
        /// <summary>
        /// Each context takes options typed to itself; Startup's AddContext&lt;T&gt; supplies them
        /// with the BRIROVIA connection string.
        /// </summary>
        public BRIROVIA_TECNICI_Dbcontext(DbContextOptions<BRIROVIA_TECNICI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }

    public class BRIROVIA_CHIAMATE_Dbcontext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        public BRIROVIA_CHIAMATE_Dbcontext(DbContextOptions<BRIROVIA_CHIAMATE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }

    public class BRIROVIA_RAPP_NEW_Dbcontext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }
        public BRIROVIA_RAPP_NEW_Dbcontext(DbContextOptions<BRIROVIA_RAPP_NEW_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // A table, not a view: together with PRESA, this is the only mapping in this file that
            // names a base table.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }

    public class BRIROVIA_CHIUSURE_Dbcontext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }
        public BRIROVIA_CHIUSURE_Dbcontext(DbContextOptions<BRIROVIA_CHIUSURE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }

    public class BRIROVIA_MANPROG_TEC_Dbcontext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }
        public BRIROVIA_MANPROG_TEC_Dbcontext(DbContextOptions<BRIROVIA_MANPROG_TEC_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }

    public class BRIROVIA_PRESE_Dbcontext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }
        public BRIROVIA_PRESE_Dbcontext(DbContextOptions<BRIROVIA_PRESE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Rows of PRESA are told apart only by the whole key below. EF tracks a Prese instance
            // by all four values, so changing any of them on a tracked entity is refused rather
            // than moving the row.
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // The key columns are picodazi, pimpianto, picodint, pidatman; the Sqlite schema
            // interceptor turns this into a PRIMARY KEY over the same four columns in this order.
            modelBuilder.Entity<Prese>()
                .HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman });
        }
    }

    public class BRIROVIA_STO_RAPP_Dbcontext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public BRIROVIA_STO_RAPP_Dbcontext(DbContextOptions<BRIROVIA_STO_RAPP_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }

    public class BRIROVIA_CLIENTI_Dbcontext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }
        public BRIROVIA_CLIENTI_Dbcontext(DbContextOptions<BRIROVIA_CLIENTI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Anag rows come from API_CLIENTI, the same view name the other companies use, so only
            // the connection string separates one company's rows from another's.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }

    public class BRIROVIA_CAUS_RAPP_Dbcontext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }
        public BRIROVIA_CAUS_RAPP_Dbcontext(DbContextOptions<BRIROVIA_CAUS_RAPP_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }

    public class BRIROVIA_PAGAM_Dbcontext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }
        public BRIROVIA_PAGAM_Dbcontext(DbContextOptions<BRIROVIA_PAGAM_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }

    public class BRIROVIA_IMPIANTI_Dbcontext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }
        public BRIROVIA_IMPIANTI_Dbcontext(DbContextOptions<BRIROVIA_IMPIANTI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }

    public class BRIROVIA_SOSTITUZIONIDbContext : DbContext
    {
        /// <summary>
        /// This type name ends in DbContext with a capital C, unlike its siblings; registration
        /// looks only at the prefix before the first underscore, not at the suffix.
        /// </summary>
        public DbSet<Sostituzione> Sost { get; set; }
        public BRIROVIA_SOSTITUZIONIDbContext(DbContextOptions<BRIROVIA_SOSTITUZIONIDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
