/*
 * Describes the request body for a report (rapportino). It carries identifiers for the report,
 * plant, call and job order, the date, and the start and end times. Then come ten closing codes,
 * free-text sections, the money amounts and ten photo fields. It ends with two lists: components
 * added (Saldiart) and components removed (Compo_Impia). Every scalar is nullable, so a client may
 * omit any of them and the property stays null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
    public class Input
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
        /// Each time is split into separate hour and minute strings, so a consumer has to parse and
        /// combine the four fields to get start and end times.
        /// </summary>
        public string? ora_ini_rapportino { get; set; }
        public string? min_ini_rapportino { get; set; }
        public string? ora_fin_rapportino { get; set; }
        public string? min_fin_rapportino { get; set; }
        /// <summary>
        /// Ten numbered properties rather than a list, so a closing code cannot go beyond the tenth
        /// slot.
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
        public string? codice_intervento { get; set; }
        public DateTime? data_effettiva { get; set; }
        /// <summary>
        /// The pi-prefixed group has its own plant and date fields alongside codice_impianto and
        /// data_rapportino.
        /// </summary>
        public string? picodazi { get; set; }
        public string? pimpianto { get; set; }
        public string? picodint { get; set; }
        public string? picodtec { get; set; }
        public DateTime? pidatman { get; set; }
        public string? pizona { get; set; }
        public string? pichkpre { get; set; }
        public string? difetti_riscontrati { get; set; }
        public string? lavoro_eseguito { get; set; }
        public string? esito_intervento { get; set; }
        public string? note_intervento { get; set; }
        public string? note_esito { get; set; }
        public string? nuovo_contratto { get; set; }
        [Column(TypeName = "decimal(7, 2)")]
        public Int32? ore_lavoro { get; set; }
        public string? causale { get; set; }
        /// <summary>
        /// decimal(7, 2) only applies when mapped by EF Core: at most 99999.99, rounded to cents.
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
        /// Wider than the amounts it sits beside: decimal(9, 2) reaches 9999999.99, against
        /// 99999.99 for each decimal(7, 2) field.
        /// </summary>
        [Column(TypeName = "decimal(9, 2)")]
        public decimal? totale { get; set; }
        public string? note_pagamento { get; set; }
        public string? tipo_intervento { get; set; }
        /// <summary>
        /// Ten numbered string fields rather than a list, like the closing codes.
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
        /// Neither list has an initializer, so each stays null, not empty, when the body omits it.
        /// </summary>
        public List<Saldiart> compo_add { get;set;}
        public List<Compo_Impia> compo_del { get;set;}

    }
}
