/*
 * Maps one report row keyed solely on seriale_rapportino. It holds impianto, chiamata and tecnico
 * codes, start and end times, ten codice_chiusura slots, intervention text, money amounts and ten
 * rafoto columns. Unlike Rapportino it has a key, so EF Core can track and save it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Rapp_New
    {
        /// <summary>
        /// seriale_rapportino is one of five strings declared without ?, with azienda_impianto,
        /// codice_impianto, codice_tecnico and codice_intervento; with nullable reference types on,
        /// EF Core treats these as required.
        /// </summary>
        [Key]
        public string seriale_rapportino { get; set; }
        public string? tipo_rapportino { get; set; }
        public string azienda_impianto { get; set; }

        public string codice_impianto { get; set; }
        public string? azienda_chiamata { get; set; }
        public string? seriale_chiamata { get; set; }
        public string? seriale_commessa { get; set; }
        public DateTime? data_rapportino { get; set; }
        /// <summary>
        /// Hours and minutes arrive as separate strings.
        /// </summary>
        public string? ora_ini_rapportino { get; set; }
        public string? min_ini_rapportino { get; set; }
        public string? ora_fin_rapportino { get; set; }
        public string? min_fin_rapportino { get; set; }
        /// <summary>
        /// The codice_chiusura slots are separate columns, so a row holds at most ten, and an
        /// eleventh needs a new property and column.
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
        public string codice_tecnico { get; set; }
        public string? rifiutata { get; set; }
        public string? firma { get; set; }
        public string? incarico { get; set; }
        public DateTime? data_validita { get; set; }
        public string? immagine { get; set; }
        public string? ser_buono { get; set; }
        /// <summary>
        /// data_rapportino, data_validita and data_effettiva are all nullable DateTime, so any of
        /// them may be absent.
        /// </summary>
        public DateTime? data_effettiva { get; set; }
        public string codice_intervento { get; set; }
        public string? difetti_riscontrati { get; set; }
        public string? lavoro_eseguito { get; set; }
        public string? esito_intervento { get; set; }
        public string? note_intervento { get; set; }
        public string? note_esito { get; set; }
        public string? nuovo_contratto { get; set; }

        /// <summary>
        /// ore_lavoro is decimal(7, 2), so 1.5 stores an hour and a half and values are limited to
        /// 99,999.99.
        /// </summary>
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_lavoro { get; set; }

        public string? causale { get; set; }

        /// <summary>
        /// materiale, diritto_chiamata, manodopera, spese_viaggio and anticipo share the decimal(7,
        /// 2) type of ore_lavoro, keeping two places after the point.
        /// </summary>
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

        /// <summary>
        /// totale has two more integer digits and reaches 9,999,999.99; five amounts at their
        /// 99,999.99 cap sum to 499,999.95 and still fit.
        /// </summary>
        [Column(TypeName = "decimal(9, 2)")]
        public decimal? totale { get; set; }

        public string? note_pagamento { get; set; }

        public string? tipo_intervento { get; set; }

        /// <summary>
        /// Like the codice_chiusura slots, the ten rafoto string columns fix the count at ten per
        /// row.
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

    }
}
