/*
 * Holds rows identified by the four [Key] properties together: picodazi, pimpianto, picodint and
 * pidatman. picodtec, pizona, pichkpre and cpccchk are plain columns, so two rows that differ only
 * in pidatman are distinct.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Prese
    {
        [Key]
        public string? picodazi { get; set; }
        [Key]
        public string? pimpianto { get; set; }
        [Key]
        public string? picodint { get; set; }

        public string? picodtec { get; set; }
        [Key]
        public DateTime? pidatman { get; set; }
        public string? pizona { get; set; }
        public string? pichkpre { get; set; }
        public string? cpccchk { get; set; }

    }
}
