/*
 * Describes a keyless row that holds ct-, im-, tc- and pi-prefixed columns alongside contact
 * fields, six cost amounts, free-form extras in altri and three error strings. Because it is
 * [Keyless], EF Core can query these rows but never tracks or saves them.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    [Keyless]
    public class Manprog_out
    {

        public string? ctcodint { get; set; }
        /// <summary>
        /// ctdatpro is the only property declared without ?, so every row read into this type needs
        /// a non-null value there or materialization fails.
        /// </summary>
        public DateTime ctdatpro { get; set; }
        public string? ctdesint { get; set; }

        public string? imindiri1 { get; set; }
        public string? imindiri2 { get; set; }
        public Int32? imindiri3 { get; set; }
        public string? imindiri4 { get; set; }
        public string? imindiri5 { get; set; }
        public string? imlocali { get; set; }
        public string? imcodcap { get; set; }
        public string? imcomune { get; set; }
        public string? improvin { get; set; }

        public string? immatric { get; set; }
        public string? imnumimp { get; set; }
        public string? imubicaz { get; set; }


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
        /// The error fields are all strings, err_status_code included, so a status code travels as
        /// text.
        /// </summary>
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }

        public string?  telefono1 { get; set; }
        public string?  telefono2 { get; set; }
        public string?  cliente { get; set; }
        /// <summary>
        /// The six cost amounts use decimal(18, 4): four places after the point, so 12.5 reads back
        /// as 12.5000, and at most fourteen digits before it.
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

        /// <summary>
        /// EF Core has no built-in column mapping for a Dictionary, so if this type is mapped,
        /// altri must be converted or ignored.
        /// </summary>
        public Dictionary<string, string>? altri { get; set; }
        public string? imazirif { get; set; }
        public string? imzonman { get; set; }
        public string? imrefref { get; set; }
        public string? indirizzo_stampa { get; set; }

        public string? impianto_list { get; set; }
        public string? riferimento_impianto { get; set; }


    }
}
