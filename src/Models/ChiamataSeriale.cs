/*
 * ChiamataSeriale is keyed by piditta alone; ChiamataSeriale_out repeats its three fields as
 * nullable strings and adds error title, detail and status code, all as text.
 */
using System.ComponentModel.DataAnnotations;

namespace DalnoVia.Models
{
    public class ChiamataSeriale
    {
        [Key]
        public string piditta { get; set; }

        public string pinumero { get; set; }

        public string cpccchk { get; set; }
    }

    public class ChiamataSeriale_out
    {
        public string? piditta { get; set; }

        public string? pinumero { get; set; }

        public string? cpccchk { get; set; }

        public string? err_title { get; set; }

        public string? err_detail { get; set; }

        public string? err_status_code { get; set; }
    }
}
