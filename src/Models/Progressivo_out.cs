/*
 * Mirrors the azienda, tipo_prog and val_prog fields of Progressivo and adds error strings. Here
 * azienda and tipo_prog are declared without ?, while every field of Progressivo is nullable.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
    /// <summary>
    /// Returns one counter value or an error.
    /// </summary>
    public class Progressivo_out
    {
        public string azienda { get; set; }
        public string tipo_prog { get; set; }
        public int? val_prog { get; set; }
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }
}
