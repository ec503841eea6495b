/*
 * Declares the EF Core model classes and two contexts, TokenDbContext for Token rows and
 * VT_Buoni_DbContext for the BUONI table. Types marked [Keyless] can only be read through queries,
 * because EF Core never change-tracks or saves them. Timbratura, Token and Registrazione each have
 * a single key, set either by [Key] or by the Id naming convention. The four _out classes each
 * repeat a few fields of the class with the same base name and add string fields err_title,
 * err_detail and err_status_code; Sto_Imp_out and Sto_Rapp_out also carry a dettaglio dictionary
 * of string pairs instead of the long list of flat columns. Column TypeName attributes fix decimal
 * precision and scale, which bounds what each column can hold.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// With no key, Saldiart rows come only from queries; editing an instance and calling
    /// SaveChanges writes nothing back.
    /// </summary>
    [Keyless]
    public class Saldiart
    {
        public string? slcodice {get; set;}
        public string? ardesart {get; set;}
        public string? slcodmag {get; set;}
        /// <summary>
        /// Precision 13, scale 3: at most 10 digits before the point and 3 after, so the largest
        /// value is 9999999999.999.
        /// </summary>
        [Column(TypeName = "decimal(13, 3)")]
        public decimal? slqtaper { get; set; }
        public string? amcodice { get; set; }
        public string? locodice { get; set; }
        public string? licodlis { get; set; }
        public string? licodart { get; set; }
        public DateTime? lidatatt { get; set; }
        /// <summary>
        /// Precision 12, scale 3 caps the value at 999999999.999.
        /// </summary>
        [Column(TypeName = "decimal(12, 3)")]
        public decimal? liquanti { get; set; }
        /// <summary>
        /// Scale 5 keeps five decimal places, finer than the decimal(10, 2) prezzo of Sto_Imp, and
        /// leaves 13 digits before the point.
        /// </summary>
        [Column(TypeName = "decimal(18, 5)")]
        public decimal? liprezzo { get; set; }
        /// <summary>
        /// All four liscont columns share decimal(6, 2), so each tops out at 9999.99, and each can
        /// be null on its own.
        /// </summary>
        [Column(TypeName = "decimal(6, 2)")]
        public decimal? liscont1 { get; set; }
        [Column(TypeName = "decimal(6, 2)")]
        public decimal? liscont2 { get; set; }
        [Column(TypeName = "decimal(6, 2)")]
        public decimal? liscont3 { get; set; }
        [Column(TypeName = "decimal(6, 2)")]
        public decimal? liscont4 { get; set; }
        public string? gest_matr { get; set; }
        public string? gest_lotti { get; set; }
        public string? desc_sup { get; set; }
    }

    /// <summary>
    /// Keyless, like Saldiart, so it is read-only through EF Core and has no identity for change
    /// tracking.
    /// </summary>
    [Keyless]
    public class Rapp_New_View
    {
        public string? seriale_rapportino { get; set; }
        public string? tipo_rapportino { get; set; }
        public string? azienda_impianto { get; set; }
        public string? codice_impianto { get; set; }
        public string? azienda_chiamata { get; set; }
        public string? seriale_chiamata { get; set; }
        public string? seriale_commessa { get; set; }
        public DateTime? data_rapportino { get; set; }
        /// <summary>
        /// These four time parts are strings here, while Timbratura holds ora_ini, min_ini, ora_fin
        /// and min_fin as ints, so moving values between the two needs parsing.
        /// </summary>
        public string? ora_ini_rapportino { get; set; }
        public string? min_ini_rapportino { get; set; }
        public string? ora_fin_rapportino { get; set; }
        public string? min_fin_rapportino { get; set; }
        /// <summary>
        /// Ten numbered slots stored as separate nullable columns, not as a collection; code that
        /// walks them has to name each property.
        /// </summary>
        public string? codice_chiusura_1 { get; set; }
        public string? codice_chiusura_2 { get; set; }
        public string? codice_chiusura_3 { get; set; }
        public string? codice_chiusura_4 { get; set; }
        public string? codice_chiusura_5 { get; set; }
        public string? codice_chiusura_6 { get; set; }
        public string? codice_chiusura_7 { get; set; }
        public string? codice_chiusura_8 { get; set; }
        public string? codice_chiusura_9 { get; set; }
        public string? codice_chiusura_10 { get; set; }
        public string? descrizione_intervento { get; set; }
        public string? stato_finale { get; set; }
        public string? generato { get; set; }
        public string? azienda_tecnico { get; set; }
        public string? codice_tecnico { get; set; }
        public string? rifiutata { get; set; }
        public string? firma { get; set; }
        public string? incarico { get; set; }
        public DateTime? data_validita { get; set; }
        public string? immagine { get; set; }
        public string? ser_buono { get; set; }
        public DateTime? data_effettiva { get; set; }
        public string? codice_intervento { get; set; }
        public string? difetti_riscontrati { get; set; }
        public string? lavoro_eseguito { get; set; }
        public string? esito_intervento { get; set; }
        public string? note_intervento { get; set; }
        public string? note_esito { get; set; }
        public string? nuovo_contratto { get; set; }
        /// <summary>
        /// The cost columns here use decimal(7, 2), capped at 99999.99, while totale below is
        /// decimal(9, 2), capped at 9999999.99, so totale can exceed any single component's limit.
        /// </summary>
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_lavoro { get; set; }
        public string? causale { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? materiale { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? diritto_chiamata { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? manodopera { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? spese_viaggio { get; set; }
        public string? pagamento { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? anticipo { get; set; }
        [Column(TypeName = "decimal(9, 2)")]
        public decimal? totale { get; set; }
        public string? note_pagamento { get; set; }
        public string? tipo_intervento { get; set; }
        /// <summary>
        /// Another ten-slot group of separate nullable strings, handled one property at a time like
        /// the codice_chiusura columns.
        /// </summary>
        public string? rafoto1 { get; set; }
        public string? rafoto2 { get; set; }
        public string? rafoto3 { get; set; }
        public string? rafoto4 { get; set; }
        public string? rafoto5 { get; set; }
        public string? rafoto6 { get; set; }
        public string? rafoto7 { get; set; }
        public string? rafoto8 { get; set; }
        public string? rafoto9 { get; set; }
        public string? rafoto10 { get; set; }
        /// <summary>
        /// Maps to a binary column, and EF Core loads the whole array with every row it
        /// materializes, so queries that don't need it should project it away.
        /// </summary>
        public byte[]? img2 { get; set; }
    }

    /// <summary>
    /// Keyless read-only row; both dates are nullable, so neither end of the tsdatain to tsdatafi
    /// pair is guaranteed.
    /// </summary>
    [Keyless]
    public class Sostituzione
    {
        public string? tscodazi { get; set; }
        public string? tscodtec { get; set; }
        public string? tscodzon { get; set; }
        public DateTime? tsdatain { get; set; }
        public DateTime? tsdatafi { get; set; }
        public string? tscodsos { get; set; }
    }

    /// <summary>
    /// Unlike the keyless types, Timbratura has a key, so EF Core can track, insert, update and
    /// delete it.
    /// </summary>
    public class Timbratura
    {
        /// <summary>
        /// An int key is treated by EF Core convention as generated on add, so a new row should
        /// leave id at 0 and let the database assign it.
        /// </summary>
        [Key]
        public int id { get; set; }
        public DateTime? data_timbratura { get; set; }
        /// <summary>
        /// These four are non-nullable ints: a new object starts them at 0, and a NULL in the
        /// column makes EF Core throw while materializing.
        /// </summary>
        public int ora_ini { get; set; }
        public int min_ini { get; set; }
        public int ora_fin { get; set; }
        public int min_fin { get; set; }
        public string? commessa { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_viaggio { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? tot_ore { get; set; }
        public int? giorno { get; set; }
        public string? azienda { get; set; }
        public string? tecnico { get; set; }
        public string? cpccchk { get; set; }
        public string? note { get; set; }
    }

    /// <summary>
    /// Has the same fields as Timbratura except tot_ore and cpccchk, and adds err_title, err_detail
    /// and err_status_code.
    /// </summary>
    public class Timbratura_out
    {
        public int id { get; set; }
        public DateTime? data_timbratura { get; set; }
        public int ora_ini { get; set; }
        public int min_ini { get; set; }
        public int ora_fin { get; set; }
        public int min_fin { get; set; }
        public string? commessa { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_viaggio { get; set; }
        public int? giorno { get; set; }
        public string? azienda { get; set; }
        public string? tecnico { get; set; }
        /// <summary>
        /// The status code is held as a string, so callers compare it as text and not as a number.
        /// </summary>
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
        public string? note { get; set; }
    }

    public class Token
    {
        /// <summary>
        /// EF Core picks a property named Id as the primary key by convention, so no [Key]
        /// attribute is needed.
        /// </summary>
        public int Id { get; set; }
        public string? tenant { get; set; }
        public string? usr { get; set; }
        public string? token { get; set; }
        public DateTime? ts { get; set; }
    }

    /// <summary>
    /// Exposes only the Token set; the typed options let dependency injection register this context
    /// next to the other contexts, each with its own settings.
    /// </summary>
    public class TokenDbContext : DbContext
    {
        public DbSet<Token> tok { get; set; }
        public TokenDbContext(DbContextOptions<TokenDbContext> options) : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Without ToTable, EF Core would name the table after the DbSet property, tok, and not
            // Token.
            modelBuilder.Entity<Token>().ToTable("Token");
        }
    }

    /// <summary>
    /// Carries Token's fields without Id, plus the three err_ strings and a response string.
    /// </summary>
    public class Token_out
    {
        public string? tenant { get; set; }
        public string? usr { get; set; }
        public string? token { get; set; }
        public DateTime? ts { get; set; }
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
        public string? response { get; set; }
    }

    /// <summary>
    /// Keyless and read-only; it combines the columns of Rapp_New_View with address fields and more
    /// numbered slots.
    /// </summary>
    [Keyless]
    public class Sto_Rapp
    {
        public string? tccodice { get; set; }
        public string? tcdescri { get; set; }
        public string? note_esito { get; set; }
        public DateTime? data_rapportino { get; set; }
        public string? stato_finale { get; set; }
        public string? esito_intervento { get; set; }
        public string? descrizione_intervento { get; set; }
        public string? firma { get; set; }
        public string? seriale_chiamata { get; set; }
        public string? ser_buono { get; set; }
        public string? difetti_riscontrati { get; set; }
        public string? lavoro_eseguito { get; set; }
        public string? note_intervento { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_lavoro { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? materiale { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? diritto_chiamata { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? anticipo { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? manodopera { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? spese_viaggio { get; set; }
        public string? pagamento { get; set; }
        public string? codice_impianto { get; set; }
        [Column(TypeName = "decimal(9, 2)")]
        public decimal? totale { get; set; }
        public string? note_pagamento { get; set; }
        public string? tipo_intervento { get; set; }
        public string? generato { get; set; }
        public string? azienda_tecnico { get; set; }
        public string? azienda_impianto { get; set; }
        public string? azienda_chiamata { get; set; }
        public string? codice_chiusura_1 { get; set; }
        public string? codice_chiusura_2 { get; set; }
        public string? codice_chiusura_3 { get; set; }
        public string? codice_chiusura_4 { get; set; }
        public string? codice_chiusura_5 { get; set; }
        public string? codice_chiusura_6 { get; set; }
        public string? codice_chiusura_7 { get; set; }
        public string? codice_chiusura_8 { get; set; }
        public string? codice_chiusura_9 { get; set; }
        public string? codice_chiusura_10 { get; set; }
        /// <summary>
        /// The ten-slot pattern appears three times in this class, as codice_chiusura_n, ccn and
        /// ccdsn, each a separate nullable string.
        /// </summary>
        public string? cc1 { get; set; }
        public string? cc2 { get; set; }
        public string? cc3 { get; set; }
        public string? cc4 { get; set; }
        public string? cc5 { get; set; }
        public string? cc6 { get; set; }
        public string? cc7 { get; set; }
        public string? cc8 { get; set; }
        public string? cc9 { get; set; }
        public string? cc10 { get; set; }
        public string? ccds1 { get; set; }
        public string? ccds2 { get; set; }
        public string? ccds3 { get; set; }
        public string? ccds4 { get; set; }
        public string? ccds5 { get; set; }
        public string? ccds6 { get; set; }
        public string? ccds7 { get; set; }
        public string? ccds8 { get; set; }
        public string? ccds9 { get; set; }
        public string? ccds10 { get; set; }

        public string? seriale_rapportino { get; set; }
        public string? codice_intervento { get; set; }
        public string? cidescri { get; set; }
        public string? cidessup { get; set; }
        public DateTime? data_manutenzione { get; set; }
        public string? codice_segnalazione { get; set; }

        public string? indirizzo_tipo { get; set; }
        public string? indirizzo { get; set; }
        /// <summary>
        /// The street number is a nullable int while indirizzo_num2 is a string, so the two need
        /// different handling when they are joined.
        /// </summary>
        public int? indirizzo_num { get; set; }
        public string? indirizzo_scala { get; set; }
        public string? indirizzo_num2 { get; set; }
    }

    /// <summary>
    /// Keyless read model; TecniciTable is the writable shape with a smaller set of columns.
    /// </summary>
    [Keyless]
    public class Tecnici
    {
        public string? tccodice { get; set; }
        public string? Tcdescri { get; set; }
        public string? tctelef1 { get; set; }
        public string? tcchiam { get; set; }
        public string? tcmanut { get; set; }
        public string? tccodazi { get; set; }
        public string? tcsuper { get; set; }
        public string? tcuser { get; set; }
        public string? tcpwd { get; set; }
        public string? tdcodzon { get; set; }
        public DateTime? tddatain { get; set; }
        public DateTime? tddatafi { get; set; }
        /// <summary>
        /// The 0 initializer applies only to objects built in code; EF Core overwrites it from the
        /// column, and a NULL there throws because the property is not nullable.
        /// </summary>
        public int tccodute { get; set; } = 0;
    }

    /// <summary>
    /// Writable technician table (TECNICI) behind the API_TECNICI view; company plus code is its key.
    /// </summary>
    public class TecniciTable
    {
        /// <summary>
        /// Non-nullable and initialized to string.Empty, so a newly built object never carries null
        /// in these two columns.
        /// </summary>
        public string tccodazi { get; set; } = string.Empty;
        public string tccodice { get; set; } = string.Empty;
        public string? tcuser { get; set; }
        public string? tcpwd { get; set; }
        public DateTime? tcdatobs { get; set; }
        /// <summary>
        /// Precision 18, scale 4: up to 14 digits before the point and 4 after.
        /// </summary>
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? tccoor { get; set; }
    }

    /// <summary>
    /// Registration row of the REGISTRAZIONI table.
    /// </summary>
    public class Registrazione
    {
        /// <summary>
        /// Int Id becomes the key by convention and is generated on add, so new rows leave it at 0.
        /// </summary>
        public int Id { get; set; }
        public DateTime? Data { get; set; }
    }

    /// <summary>
    /// Keyless read-only row; cprownum and riga are both nullable ints, so neither is guaranteed to
    /// be present.
    /// </summary>
    [Keyless]
    public class Sto_Imp
    {
        public string? seriale_rapportino { get; set; }
        public DateTime? data_rapportino { get; set; }
        public int? riga { get; set; }
        public string? magazzino { get; set; }
        public string? articolo { get; set; }
        public string? desc_art { get; set; }
        public string? tipo_movimento { get; set; }
        /// <summary>
        /// quantita is capped at 99999.99 and prezzo, with decimal(10, 2), at 99999999.99, both
        /// with two decimal places.
        /// </summary>
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? quantita { get; set; }
        [Column(TypeName = "decimal(10, 2)")]
        public decimal? prezzo { get; set; }
        public string? codice_tecnico { get; set; }
        public string? desc_tecnico { get; set; }
        public string? generato { get; set; }
        public string? note { get; set; }
        public string? codlotto { get; set; }
        public string? matricola { get; set; }
        public int? cprownum { get; set; }
        public string? codimp { get; set; }
        public string? desc_impianto { get; set; }
        public string? azienda_impianto { get; set; }
        public string? indirizzo_tipo { get; set; }
        public string? indirizzo { get; set; }
        public int? indirizzo_num { get; set; }
        public string? indirizzo_scala { get; set; }
        public string? indirizzo_num2 { get; set; }
    }

    /// <summary>
    /// Repeats only data_rapportino, articolo and tipo_movimento from Sto_Imp; dettaglio holds the
    /// remaining values as name and value strings.
    /// </summary>
    [Keyless]
    public class Sto_Imp_out {
        public DateTime? data_rapportino { get; set; }
        public string? articolo { get; set; }
        public string? tipo_movimento { get; set; }

        /// <summary>
        /// Nullable, so consumers must tell a missing dictionary apart from an empty one.
        /// </summary>
        public Dictionary<string, string>? dettaglio { get; set; }

        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }

    [Keyless]
    public class Sto_Rapp_out
    {
        public string? tccodice { get; set; }
        public string? tcdescri { get; set; }
        public string? note_esito { get; set; }
        public DateTime? data_rapportino { get; set; }

        /// <summary>
        /// Same pattern as Sto_Imp_out: four fields from Sto_Rapp, with the remaining values held
        /// as string pairs.
        /// </summary>
        public Dictionary<string, string>? dettaglio { get; set; }

        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }

    /// <summary>
    /// Maps Buoni onto the BUONI table; like TokenDbContext it takes typed options so that it can
    /// be registered next to the other contexts.
    /// </summary>
    public class VT_Buoni_DbContext : DbContext
    {
        public DbSet<Buoni> buoni { get; set; }
        public VT_Buoni_DbContext(DbContextOptions<VT_Buoni_DbContext> options) : base(options) { }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Buoni>().ToTable("BUONI");
            // The composite key orders azienda before ser_buono, so Find on buoni takes the two
            // values in that order, and a row is identified only by the pair.
            modelBuilder.Entity<Buoni>().HasKey(table => new {
                        table.azienda,
                        table.ser_buono
                    });
        }

    }

    /// <summary>
    /// Key/value pair for lookup lists.
    /// </summary>
    public class ComboItem
    {
        public string chiave { get; set; }
        public string valore { get; set; }
    }
 
    /// <summary>
    /// Groups four lists into one object; each list is nullable, so a missing list differs from an
    /// empty one.
    /// </summary>
    public class TabelleDominio
    {
        public List<Caus_Rapp>? cau_rapp {  get; set; }
        public List<Pagam>? cau_pag { get; set; }
        public List<ComboItem>? statoImpianto { get; set; }
        public List<ComboItem>? esito { get; set; }
    }
}
