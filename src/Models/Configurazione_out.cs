/*
 * Holds one company's settings as a response object. It has nullable strings, flags and numbers,
 * then the list of linked companies, then three error strings. The settings fields match
 * Configurazioni's columns up to max_record. The three columns after that in Configurazioni
 * (prezzi_visibili, desc_supp_prodotti_visibile, azienda_adhoc) are absent here, so copying from
 * an entity drops them. Every flag is bool?, so each has three states (true, false, null), and a
 * reader has to decide what null means.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
    public partial class Configurazione_out
    {
        /// <summary>
        /// Plain string with no key attribute here, unlike the [Key] azienda in Configurazioni.
        /// </summary>
        public string? azienda { get; set; }
        public string? path_buoni { get; set; }
        public string? prefisso_buoni_chia { get; set; }
        public string? prefisso_buoni_man { get; set; }
        public string? ftp_url { get; set; }
        public string? ftp_usr { get; set; }
        public string? ftp_pwd { get; set; }
        public string? listino { get; set; }
        /// <summary>
        /// Nullable flags: a value never set stays null rather than false, so a check written as ==
        /// true treats null and false alike.
        /// </summary>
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
        /// Only takes effect if this class is mapped by EF Core. decimal(8, 3) allows 8 digits, 3
        /// of them after the point, so the largest value is 99999.999.
        /// </summary>
        [Column(TypeName = "decimal(8, 3)")]
        public decimal? costo_orario { get; set; }
        /// <summary>
        /// Nullable int, while the other ftp_ fields are strings.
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
        /// <summary>
        /// A short, not a bool, so it can hold more than two values, unlike the abilita_ flags
        /// around it.
        /// </summary>
        public short? abilita_inserimento_chiamate { get; set; }
        public bool? abilita_data_rapp_edit { get; set; }
        public short? numeri_decimali { get; set; }
        /// <summary>
        /// Nullable int; null is distinct from 0 for any consumer that reads it as a limit.
        /// </summary>
        public int? max_record { get; set; }

        /// <summary>
        /// Filled with the companies linked to the caller.
        /// </summary>
        public List<AziendaRif> aziende_coll {get;set;}
        /// <summary>
        /// When these are set, the response reports an error instead of settings.
        /// </summary>
        public string err_title { get; set; }
        /// <summary>
        /// Unlike the settings fields these are non-nullable string declarations, yet with no
        /// initializer they are still null until assigned.
        /// </summary>
        public string err_detail { get; set; }
        public string err_status_code { get; set; }

    }
}
