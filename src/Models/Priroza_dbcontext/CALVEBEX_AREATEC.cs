/*
 * Seven EF Core contexts, each exposing one entity set and mapping that entity onto a single
 * database view, one context per view. Startup registers a context only when the controller's
 * constructor asks for it. It names the connection string after the text before the first
 * underscore of the type name, so all of these share the CALVEBEX database. A separate options
 * type per context lets several of them live in one container without sharing configuration.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Priroza_dbcontext
{
    // The CALVEBEX views that the controller reads beside the contexts of their own files.
    public class CALVEBEX_CHIAMATEDbContext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        /// <summary>
        /// Takes options typed to this context, as AddDbContext&lt;T&gt; registers them; an untyped
        /// DbContextOptions could not be told apart from the other contexts' options.
        /// </summary>
        public CALVEBEX_CHIAMATEDbContext(DbContextOptions<CALVEBEX_CHIAMATEDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Only a view name is given, so queries select from API_CHIAMATE; the QUANEVO and
            // BRIROVIA contexts map Chiamate to the same view name, each on its own database.
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }

    public class CALVEBEX_CHIUSUREDbContext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }
        public CALVEBEX_CHIUSUREDbContext(DbContextOptions<CALVEBEX_CHIUSUREDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }

    public class CALVEBEX_MANPROG_TECDbContext : DbContext
    {
        /// <summary>
        /// The set is named Manutenzioni though it holds Manprog rows; queries reach it by that
        /// property name, not by the entity's name.
        /// </summary>
        public DbSet<Manprog> Manutenzioni { get; set; }
        public CALVEBEX_MANPROG_TECDbContext(DbContextOptions<CALVEBEX_MANPROG_TECDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }

    public class CALVEBEX_CLIENTIDbContext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }
        public CALVEBEX_CLIENTIDbContext(DbContextOptions<CALVEBEX_CLIENTIDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }

    public class CALVEBEX_CAUS_RAPPDbContext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }
        public CALVEBEX_CAUS_RAPPDbContext(DbContextOptions<CALVEBEX_CAUS_RAPPDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }

    public class CALVEBEX_PAGAMDbContext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }
        public CALVEBEX_PAGAMDbContext(DbContextOptions<CALVEBEX_PAGAMDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }

    public class CALVEBEX_COMMESSEDbContext : DbContext
    {
        public DbSet<Commessa> Commesse { get; set; }
        public CALVEBEX_COMMESSEDbContext(DbContextOptions<CALVEBEX_COMMESSEDbContext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Commessa>().ToView("API_COMMESSE");
        }
    }
}
