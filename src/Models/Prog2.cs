/*
 * Mirrors Prog's tablecode plus warncode key and columns, but autonum maps to decimal(15, 0):
 * whole numbers only, up to 999,999,999,999,999.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Prog2
    {
        [Key]
        public string? tablecode { get; set; }
        [Key]
        public string? warncode { get; set; }

        [Column(TypeName = "decimal(15, 0)")]
        public decimal? autonum { get; set; }
        public string? cpccchk { get; set; }
        public string? autonum_name { get; set; }

    }
}
