/*
 * Defines warehouse movement lines tied to a report. Mag_New is keyed by seriale_rapportino and
 * riga. Mag_New_out is a keyless copy with error strings added, and without cpccchk and desc_sup.
 * The two shapes declare different decimal precisions for quantita and prezzo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    public class Mag_New
    {
        /// <summary>
        /// seriale_rapportino and riga together form a composite key, so riga numbers only have to
        /// be unique within one report.
        /// </summary>
        [Key]
        public string? seriale_rapportino { get; set; }
        [Key]
        public int? riga { get; set; }
        public string? magazzino { get; set; }
        public string? articolo { get; set; }
        public string? tipo_movimento { get; set; }
        /// <summary>
        /// decimal(8, 3): at most 99999.999 units; the output shape widens this to decimal(10, 6).
        /// </summary>
        [Column(TypeName = "decimal(8, 3)")]
        public decimal? quantita { get; set; }
        /// <summary>
        /// decimal(10, 2): at most 99999999.99. Mag_New_out declares no column type for prezzo.
        /// </summary>
        [Column(TypeName = "decimal(10, 2)")]
        public decimal? prezzo { get; set; }
        public string? codice_tecnico { get; set; }
        public string? generato { get; set; }
        public string? codlotto { get; set; }
        public string? matricola { get; set; }
        public string? desc_art { get; set; }
        public int? cprownum { get; set; }
        public string? codimp { get; set; }

        public string? note {get;set;}
        public string? cpccchk {get;set;}
        public string? desc_sup { get;set;}
    }
    /// <summary>
    /// Read-only projection of a movement line with error fields.
    /// </summary>
    [Keyless]
    public class Mag_New_out
    {
        public string? seriale_rapportino { get; set; }
        public int? riga { get; set; }
        public string? magazzino { get; set; }
        public string? articolo { get; set; }
        public string? tipo_movimento { get; set; }
        /// <summary>
        /// decimal(10, 6) keeps six decimals, e.g. 1.234567, which Mag_New's decimal(8, 3) would
        /// round to 1.235.
        /// </summary>
        [Column(TypeName = "decimal(10, 6)")]
        public decimal? quantita { get; set; }
        public decimal? prezzo { get; set; }
        public string? codice_tecnico { get; set; }
        public string? generato { get; set; }
        public string? codlotto { get; set; }
        public string? matricola { get; set; }
        public string? desc_art { get; set; }
        public int? cprownum { get; set; }
        public string? codimp { get; set; }
        public string? note {get;set;}
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }
}
