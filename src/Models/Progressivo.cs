/*
 * Keys a counter on azienda plus tipo_prog. val_prog is an int, so it tops out at 2,147,483,647.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Progressivo
    {
        [Key]
        public string? azienda { get; set; }
        [Key]
        public string? tipo_prog { get; set; }
        public int? val_prog { get; set; }


    }
}
