/*
 * Describes one search result as a flat class holding commessa fields, the codice_impianto code
 * with its address and description, and an itemList string. It carries no key attribute and,
 * unlike the keyless models here, no EF Core using.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Output_Ricerca
    {
        public string? codice_commessa { get; set; }
        public string? desc_commessa { get; set; }
        public DateTime? dt_fine_validita { get; set; }
        public string? tipo_cliente_comm { get; set; }
        public string? cliente_comm { get; set; }
        public string? desc_cliente_comm { get; set; }
        public  string? codice_impianto { get; set; }
        /// <summary>
        /// imindiri1 to imindiri5 share names and types with Manprog_out, including imindiri3 as a
        /// nullable Int32, so values copy across field for field.
        /// </summary>
        public string? imindiri1 { get; set; }

        public string? imindiri2 { get; set; }
        public Int32? imindiri3 { get; set; }
        public string? imindiri4 { get; set; }
        public string? imindiri5 { get; set; }
        public string? localita_impianto { get; set; }
        public string? cap_impianto { get; set; }
        public string? provincia_impianto { get; set; }
        public string? descrizione_impianto { get; set; }
        public string? itemList { get; set; }
        /// <summary>
        /// Unlike every other field, the three error strings are declared without ?.
        /// </summary>
        public string err_title { get; set; }
        public string  err_detail { get; set; }
        public string err_status_code { get; set; }
    }
}
