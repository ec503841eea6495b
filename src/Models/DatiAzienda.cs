/*
 * Company display data for each azienda and tecnico pair: a business name, a logo given as a URL
 * or as raw bytes, and testo_buono text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DalnoVia.Models
{
    public partial class DatiAzienda
    {
        [Key]
        public string? azienda { get; set; }        
        [Key]
        public string? tecnico { get; set; }
        public string? ragsoc { get; set; }
        public string? url_logo { get; set; }
        public Byte[]? logo { get; set; }
        public string? testo_buono { get; set; }
    }
}
