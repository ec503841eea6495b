/*
 * Carries Prog's columns back to a caller, together with nullable error strings. autonum is a
 * float, which holds whole numbers exactly only up to 16,777,216.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Prog_out
    {
        public string? tablecode { get; set; }
        public string? warncode { get; set; }
        public float? autonum { get; set; }
        public string? cpccchk { get; set; }
        public string? autonum_name { get; set; }

        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }
}
