/*
 * Lookup row keyed by mgcodmag, with one description mgdesmag.
 */
using System.ComponentModel.DataAnnotations;

namespace DalnoVia.Models
{
    public partial class Magazzini
    {
        [Key]
        public string? mgcodmag { get; set; }
        public string? mgdesmag { get; set; }
    }
}
