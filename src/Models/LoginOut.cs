/*
 * Defines the login response. Conf holds the settings sent to the client: the flags and numbers of
 * Configurazioni plus its last three columns. It leaves out the company key, paths, prefixes, the
 * FTP url, user and password, and listino. LoginOut wraps a token, the Tccodice, Tcdescri and
 * Tcsuper strings, an optional Conf, the linked companies, the error strings and the tenant. A
 * failed login can fill the error fields and leave Config null, since it is nullable.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
    /// <summary>
    /// The types and column attributes match Configurazioni field for field, so values can be
    /// copied across one to one.
    /// </summary>
    public class Conf
    {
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
        /// Same decimal(8, 3) annotation as the entity, so precision is kept when values are
        /// copied: for example, 25.125 fits.
        /// </summary>
        [Column(TypeName = "decimal(8, 3)")]
        public decimal? costo_orario { get; set; }
        /// <summary>
        /// The only FTP field kept here; there is no url, user or password field to go with it.
        /// </summary>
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
        /// Present in Conf and Configurazioni, but not in Configurazione_out.
        /// </summary>
        public bool? prezzi_visibili { get; set; }
        public bool? desc_supp_prodotti_visibile { get; set; }
        public string? azienda_adhoc { get; set; }
    }

    public class LoginOut
    {
        public string? Tok { get; set; }
        public string? Tccodice { get; set; }
        public string? Tcdescri { get; set; }

        /// <summary>
        /// Nullable, so a client has to handle a response that has no settings object.
        /// </summary>
        public Conf? Config { get; set; }

        /// <summary>
        /// No ? and no initializer: the list is null until assigned, and a client iterating it must
        /// allow for that.
        /// </summary>
        public List<AziendaRif> aziende_coll { get; set; }
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }

        /// <summary>
        /// A string, not a bool, so any test on it compares text values.
        /// </summary>
        public string? Tcsuper {get;set;}
        public string? Tenant {get;set;}
    }
}
