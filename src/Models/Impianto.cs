/*
 * Holds three shapes of plant record. Impianto is a keyless read row that adds the client fields
 * descCliente and imcodcli. ImpiantoTable is keyed by the imcodimp and imcodazi pair. Impianto_out
 * is an output object with shorter field names, a single address string and error fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// Keyless, so EF Core can materialize these rows from a query but cannot track, update or
    /// delete them.
    /// </summary>
    [Keyless]
    public class Impianto
    {
        // In realtà questa è una sezione di dati che rappresenta il risultato di una select
        public string? imcodimp { get; set; }
        public string? imdescri { get; set; }
        public string? imindiri1 { get; set; }
        public string? imindiri2 { get; set; }
        /// <summary>
        /// An int, unlike the other imindiri parts, which are strings.
        /// </summary>
        public int? imindiri3 { get; set; }
        public string? imindiri4 { get; set; }
        public string? imindiri5 { get; set; }
        public string? imlocali { get; set; }
        public string? imcodcap { get; set; }
        public string? imcomune { get; set; }
        public string? improvin { get; set; }
        public string? imcodazi { get; set; }
        public string? imultcli { get; set; }
        public string? descCliente { get; set; }
        public DateTime? imfinatt { get; set; }
        public string? imdescri1 { get; set; }
        public string? imdescri2 { get; set; }
        public string? imcodcli { get; set; }
    }

    public partial class ImpiantoTable
    {
        /// <summary>
        /// Two [Key] properties make imcodimp and imcodazi a composite key: the same imcodimp may
        /// appear once per imcodazi.
        /// </summary>
        [Key]
        public string? imcodimp { get; set; }
        [Key]
        public string? imcodazi { get; set; }
        public string? imdescri { get; set; }
        public string? imindiri1 { get; set; }
        public string? imindiri2 { get; set; }
        public int? imindiri3 { get; set; }
        public string? imindiri4 { get; set; }
        public string? imindiri5 { get; set; }
        public string? imlocali { get; set; }
        public string? imcodcap { get; set; }
        public string? imcomune { get; set; }
        public string? improvin { get; set; }
        public string? imultcli { get; set; }
        public DateTime? imfinatt { get; set; }
    }

    /// <summary>
    /// One indiri string stands where the other two shapes have five imindiri parts, plus the three
    /// error strings.
    /// </summary>
    public class Impianto_out
    {
        public string? codimp { get; set; }
        public string? descimp { get; set; }
        public string? indiri { get; set; }
        public string? cap { get; set; }
        public string? comune { get; set; }
        public string? provin { get; set; }
        public string? localita { get; set; }
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }


    }

}
