/*
 * Represents a keyless, read-only row from a query. It combines the ct-prefixed schedule fields,
 * the im-prefixed plant address fields, the technician code and name, and the pi-prefixed report
 * fields. It also has twelve mpmes strings, six costs, and the three error strings. The row can
 * carry the error instead of data. Nearly every property is nullable, so missing joined values
 * come back as null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// Keyless result of a query joining the maintenance schedule, the plant, the technician and
    /// the costs.
    /// </summary>
    [Keyless]
    public class Manprog
    {
        public string? ctcodint { get; set; }
        /// <summary>
        /// The only non-nullable property: EF Core throws if the query returns null in this column,
        /// so the query must always supply a date.
        /// </summary>
        public DateTime ctdatpro { get; set; }
        public string? ctdesint { get; set; }
        public string? imindiri1 { get; set; }
        public string? imindiri2 { get; set; }
        public int? imindiri3 { get; set; }
        public string? imindiri4 { get; set; }
        public string? imindiri5 { get; set; }
        public string? imlocali { get; set; }
        public string? imcodcap { get; set; }
        public string? imcomune { get; set; }
        public string? immatric { get; set; }
        public string? imnumimp { get; set; }
        public string? imubicaz { get; set; }
        public string? improvin { get; set; }
        public string? ctcodazi { get; set; }
        public string? ctcodimp { get; set; }
        public string? tcdescri { get; set; }
        public string? tccodice { get; set; }
        public string? seriale_rapportino { get; set; }
        public string? ser_buono { get; set; }
        public string? generato { get; set; }
        public string? pimpianto { get; set; }
        public string? picodint { get; set; }
        public DateTime? pidatman { get; set; }
        /// <summary>
        /// Error fields inside a query row let the same type report a failure instead of data.
        /// </summary>
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
        public string? telefono1 { get; set; }
        public string? telefono2 { get; set; }
        /// <summary>
        /// Twelve separate string columns, one per suffix from gen to dic, rather than a
        /// collection.
        /// </summary>
        public string? mpmesgen { get; set; }
        public string? mpmesfeb { get; set; }
        public string? mpmesmar { get; set; }
        public string? mpmesapr { get; set; }
        public string? mpmesmag { get; set; }
        public string? mpmesgiu { get; set; }
        public string? mpmeslug { get; set; }
        public string? mpmesago { get; set; }
        public string? mpmesset { get; set; }
        public string? mpmesott { get; set; }
        public string? mpmesnov { get; set; }
        public string? mpmesdic { get; set; }
        public string? cliente { get; set; }
        /// <summary>
        /// Each cost uses decimal(18, 4), so four decimal places survive, e.g. 12.3456.
        /// </summary>
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? chiamata { get; set; }
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? spe_viaggio { get; set; }
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? costo_ordinario { get; set; }
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? costo_notturno { get; set; }
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? costo_straordinario { get; set; }
        [Column(TypeName = "decimal(18, 4)")]
        public decimal? costo_festivo { get; set; }
        public string? imazirif { get; set; }
        public string? imzonman { get; set; }
        public string? imrefref { get; set; }

    }
}
