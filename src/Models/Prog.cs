/*
 * Maps a counter row whose autonum is a double, which holds whole numbers exactly up to
 * 9,007,199,254,740,992. Prog2 has the same key and columns but a decimal autonum.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Prog
    {
        /// <summary>
        /// tablecode plus warncode identify one counter.
        /// </summary>
        [Key]
        public string? tablecode { get; set; }
        [Key]
        public string? warncode { get; set; }
        public double? autonum { get; set; }
        public string? cpccchk { get; set; }
        public string? autonum_name { get; set; }

    }
}
