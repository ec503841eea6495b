/*
 * Twelve contexts for the QUANEVO connection string, each holding one entity set. Startup keeps
 * the text before the first underscore of the type name, so even QUANEVO_SOSTITUZIONIDbcontext,
 * which lacks an underscore before Dbcontext, lands on QUANEVO. Ten contexts map their entity to a
 * view named API_..., while Rapp_New and Prese map to the tables RAPP_NEW and PRESA. The entity
 * classes are the same ones the other companies' contexts use, so the model is shared and only the
 * connection string picks the data.
 */
using DalnoVia.Models;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models.Quanevo_dbcontext
{
    // Contexts of the Quanevo company (tenant QUANEVO), mapped as the other companies' views and tables.
    public class QUANEVO_TECNICI_Dbcontext : DbContext
    {
        public DbSet<Tecnici> Tecnici { get; set; }
        /// <summary>
        /// Options arrive typed to this context, so the container keeps one configuration per
        /// context even though all twelve point at one database.
        /// </summary>
        public QUANEVO_TECNICI_Dbcontext(DbContextOptions<QUANEVO_TECNICI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Tecnici>().ToView("API_TECNICI");
        }
    }

    public class QUANEVO_CHIAMATE_Dbcontext : DbContext
    {
        public DbSet<Chiamate> Chiamate { get; set; }
        public QUANEVO_CHIAMATE_Dbcontext(DbContextOptions<QUANEVO_CHIAMATE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Chiamate>().ToView("API_CHIAMATE");
        }
    }

    public class QUANEVO_RAPP_NEW_Dbcontext : DbContext
    {
        public DbSet<Rapp_New> Rapps { get; set; }
        public QUANEVO_RAPP_NEW_Dbcontext(DbContextOptions<QUANEVO_RAPP_NEW_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Maps Rapp_New to the base table RAPP_NEW rather than to a view; the BRIROVIA context
            // maps it the same way.
            modelBuilder.Entity<Rapp_New>().ToTable("RAPP_NEW");
        }
    }

    public class QUANEVO_CHIUSURE_Dbcontext : DbContext
    {
        public DbSet<Chiusure> Chiusure { get; set; }
        public QUANEVO_CHIUSURE_Dbcontext(DbContextOptions<QUANEVO_CHIUSURE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Chiusure is mapped to API_CHIUSURE here as in the CALVEBEX and BRIROVIA contexts, so
            // a query written against one company's context runs unchanged against another's.
            modelBuilder.Entity<Chiusure>().ToView("API_CHIUSURE");
        }
    }

    public class QUANEVO_MANPROG_TEC_Dbcontext : DbContext
    {
        public DbSet<Manprog> Manutenzioni { get; set; }
        public QUANEVO_MANPROG_TEC_Dbcontext(DbContextOptions<QUANEVO_MANPROG_TEC_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Manprog>().ToView("API_MANPROG");
        }
    }

    public class QUANEVO_PRESE_Dbcontext : DbContext
    {
        public DbSet<Prese> Prese { get; set; }
        public QUANEVO_PRESE_Dbcontext(DbContextOptions<QUANEVO_PRESE_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // PRESA is a table whose rows are identified only by the four columns of the key below
            // taken together.
            modelBuilder.Entity<Prese>().ToTable("PRESA");
            // Composite key in this order: picodazi, pimpianto, picodint, pidatman. Two rows may
            // share picodazi, pimpianto and picodint as long as pidatman differs. Find on this set
            // takes the four values in the same order.
            modelBuilder.Entity<Prese>()
                .HasKey(table => new { table.picodazi, table.pimpianto, table.picodint, table.pidatman });
        }
    }

    public class QUANEVO_STO_RAPP_Dbcontext : DbContext
    {
        public DbSet<Sto_Rapp> StoRapp { get; set; }
        public QUANEVO_STO_RAPP_Dbcontext(DbContextOptions<QUANEVO_STO_RAPP_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sto_Rapp>().ToView("API_STO_RAPP");
        }
    }

    public class QUANEVO_CLIENTI_Dbcontext : DbContext
    {
        public DbSet<Anag> Clienti { get; set; }
        public QUANEVO_CLIENTI_Dbcontext(DbContextOptions<QUANEVO_CLIENTI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Anag rows, exposed as Clienti, are read from API_CLIENTI; with only ToView
            // configured, no table name is set for Anag in this context.
            modelBuilder.Entity<Anag>().ToView("API_CLIENTI");
        }
    }

    public class QUANEVO_CAUS_RAPP_Dbcontext : DbContext
    {
        public DbSet<Caus_Rapp> Causali { get; set; }
        public QUANEVO_CAUS_RAPP_Dbcontext(DbContextOptions<QUANEVO_CAUS_RAPP_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Caus_Rapp>().ToView("API_CAUS_RAPP");
        }
    }

    public class QUANEVO_PAGAM_Dbcontext : DbContext
    {
        public DbSet<Pagam> Pagamenti { get; set; }
        public QUANEVO_PAGAM_Dbcontext(DbContextOptions<QUANEVO_PAGAM_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Pagam>().ToView("API_PAGAMENTI");
        }
    }

    public class QUANEVO_IMPIANTI_Dbcontext : DbContext
    {
        public DbSet<Impianto> Impia { get; set; }
        public QUANEVO_IMPIANTI_Dbcontext(DbContextOptions<QUANEVO_IMPIANTI_Dbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Impianto>().ToView("API_IMPIANTI");
        }
    }

    public class QUANEVO_SOSTITUZIONIDbcontext : DbContext
    {
        public DbSet<Sostituzione> Sost { get; set; }
        public QUANEVO_SOSTITUZIONIDbcontext(DbContextOptions<QUANEVO_SOSTITUZIONIDbcontext> options) : base(options)
        {
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Sostituzione>().ToView("API_SOSTITUZIONI");
        }
    }
}
