/*
 * Defines the EF Core model for company settings and for category valuations.
 * ConfigurazioniDbContext exposes them as the sets conf and val. Its OnModelCreating binds each
 * entity to its named table, so queries through conf read the Configurazioni table, one row per
 * azienda key. Valorizzazioni is read through val, one row per categoria. Options such as the
 * provider and connection string come from whoever constructs the context.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    public partial class Configurazioni
    {
        /// <summary>
        /// The primary key, so each azienda value has at most one settings row. EF Core treats key
        /// properties as required, so the ? on the type does not allow a null key in the table.
        /// </summary>
        [Key]
        public string? azienda { get; set; }
        public string? path_buoni { get; set; }
        public string? prefisso_buoni_chia { get; set; }
        public string? prefisso_buoni_man { get; set; }
        public string? ftp_url { get; set; }
        public string? ftp_usr { get; set; }
        public string? ftp_pwd { get; set; }
        public string? listino { get; set; }
        public bool? abilita_naviga { get; set; }
        public bool? abilita_telefona { get; set; }
        public bool? abilita_chiamate { get; set; }
        public bool? abilita_manutenzioni { get; set; }
        public bool? abilita_barcode { get; set; }
        public bool? chiamate_accetta { get; set; }
        public bool? chiamate_accetta_barcode { get; set; }
        public bool? chiamate_accetta_offline { get; set; }
        public bool? chiamate_rifiuta { get; set; }
        public bool? chiamate_rifiuta_barcode { get; set; }
        public bool? chiamate_rifiuta_offline { get; set; }
        public bool? chiamate_chiudi_barcode { get; set; }
        public bool? chiamate_firma_barcode { get; set; }
        public bool? chiamate_chiudi_salva_barcode { get; set; }
        public bool? manutenzioni_accetta { get; set; }
        public bool? chiamate_chiudi_salva_offline { get; set; }
        public bool? manutenzioni_rifiuta { get; set; }
        public bool? manutenzioni_accetta_barcode { get; set; }
        public bool? manutenzioni_accetta_offline { get; set; }
        public bool? manutenzioni_chiudi_barcode { get; set; }
        public bool? manutenzioni_firma_barcode { get; set; }
        public bool? manutenzioni_chiudi_salva_barcode { get; set; }
        public bool? manutenzioni_chiudi_salva_offline { get; set; }
        public bool? dpi_checkbox { get; set; }
        public bool? anagrafica { get; set; }
        public bool? stato_finale { get; set; }
        public bool? descrizione_intervento { get; set; }
        public bool? composizione_impianto { get; set; }
        public bool? note_intervento { get; set; }
        public bool? esito_intervento { get; set; }
        public bool? ora_inizio_fine { get; set; }
        public bool? materiali { get; set; }
        public bool? diritto_chiamata { get; set; }
        public bool? manodopera { get; set; }
        public bool? spese_viaggio { get; set; }
        public bool? tipo_pagamento { get; set; }
        public bool? note_pagamento { get; set; }
        public bool? causale { get; set; }
        public bool? time_sheet { get; set; }
        public bool? time_sheet_offline { get; set; }
        /// <summary>
        /// decimal(8, 3) in the database: at most 99999.999, with values rounded to three decimals.
        /// </summary>
        [Column(TypeName = "decimal(8, 3)")]
        public decimal? costo_orario { get; set; }
        public int? ftp_port { get; set; }
        public bool? manutenzioni_rifiuta_barcode { get; set; }
        public bool? storico { get; set; }
        public bool? storico_tecnico { get; set; }
        public bool? storico_interventi { get; set; }
        public bool? ricerca_impianti { get; set; }
        public bool? storico_impianto { get; set; }
        public bool? ora_inizio_fine_automatica { get; set; }
        public bool? stampa_orario { get; set; }
        public string? intestazione_stampa { get; set; }
        public string? seriale_template_chi { get; set; }
        public short? abilita_inserimento_chiamate { get; set; }
        public bool? abilita_data_rapp_edit { get; set; }
        public short? numeri_decimali { get; set; }
        public int? max_record { get; set; }
        /// <summary>
        /// These three columns exist here and in Conf, but not in Configurazione_out.
        /// </summary>
        public bool? prezzi_visibili { get; set; }
        public bool? desc_supp_prodotti_visibile { get; set; }
        /// <summary>
        /// A string column for azienda_adhoc, kept separate from the azienda key.
        /// </summary>
        public string? azienda_adhoc { get; set; }        
    }

    /// <summary>
    /// Billing valuation (code and description) of a job-order category, one row per category.
    /// </summary>
    public class Valorizzazioni
    {
        /// <summary>
        /// The key is a decimal stored as decimal(10, 0), so it holds whole numbers of up to 10
        /// digits, e.g. 1234567890, with no fractional part.
        /// </summary>
        [Key]
        [Column(TypeName = "decimal(10, 0)")]
        public decimal categoria { get; set; }
        public string? codvalfat { get; set; }
        public string? desvalfat { get; set; }
    }
    /// <summary>
    /// Maps settings and valuations. The DbSet name conf differs from the table name, so the table
    /// is set explicitly.
    /// </summary>
    public class ConfigurazioniDbContext : DbContext
    {
        /// <summary>
        /// Hands the options straight to DbContext; this class adds no setup of its own beyond the
        /// table mapping.
        /// </summary>
        public ConfigurazioniDbContext(DbContextOptions<ConfigurazioniDbContext> options)
            : base(options)
        {
        }
        /// <summary>
        /// The property name differs from the table; the binding to Configurazioni is made in
        /// OnModelCreating.
        /// </summary>
        public DbSet<Configurazioni> conf { get; set; }
        public DbSet<Valorizzazioni> val { get; set; }

        /// <summary>
        /// Without the ToTable calls, EF Core would name the tables after the DbSet properties,
        /// conf and val, by convention.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Configurazioni>().ToTable("Configurazioni");
            modelBuilder.Entity<Valorizzazioni>().ToTable("Valorizzazioni");
        }
    }
}
