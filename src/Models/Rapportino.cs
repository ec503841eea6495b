/*
 * Keyless read shape of a report that shares many column names and decimal types with Rapp_New. It
 * declares every property with ? and leaves out many Rapp_New columns, such as the rafoto slots
 * and pagamento. EF Core can query it but never saves it.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    [Keyless]
    public class Rapportino
    {
        /// <summary>
        /// seriale_rapportino is nullable here, although Rapp_New uses it as its key.
        /// </summary>
        public string? seriale_rapportino { get; set; }
        public string? azienda_impianto { get; set; }

        public string? codice_impianto { get; set; }
        public string? seriale_chiamata { get; set; }
        public string? seriale_commessa { get; set; }
        public DateTime? data_rapportino { get; set; }
        /// <summary>
        /// ancodice and andescri have no counterpart in Rapp_New.
        /// </summary>
        public string? ancodice { get; set; }
        public string? andescri { get; set; }
        /// <summary>
        /// The hour and minute fields are listed in a different order than in Rapp_New. EF Core
        /// maps columns by name, so the order does not matter.
        /// </summary>
        public string? ora_ini_rapportino { get; set; }
        public string? ora_fin_rapportino { get; set; }
        public string? min_ini_rapportino { get; set; }
        public string? min_fin_rapportino { get; set; }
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
        public string? codice_tecnico { get; set; }
        public string? firma { get; set; }
        public string? codice_intervento { get; set; }
        public string? note_intervento { get; set; }

        /// <summary>
        /// The amount types match Rapp_New exactly, decimal(7, 2) for the parts and decimal(9, 2)
        /// for totale, so values move between the two without rescaling.
        /// </summary>
        [Column(TypeName = "decimal(7, 2)")]
        public decimal? ore_lavoro { get; set; }

        [Column(TypeName = "decimal(7, 2)")]
        public decimal? materiale { get; set; }

        [Column(TypeName = "decimal(7, 2)")]
        public decimal? diritto_chiamata { get; set; }

        [Column(TypeName = "decimal(7, 2)")]
        public decimal? manodopera { get; set; }

        [Column(TypeName = "decimal(7, 2)")]
        public decimal? spese_viaggio { get; set; }

        [Column(TypeName = "decimal(7, 2)")]
        public decimal? anticipo { get; set; }

        [Column(TypeName = "decimal(9, 2)")]
        public decimal? totale { get; set; }



    }
}
