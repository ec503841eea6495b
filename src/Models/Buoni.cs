/*
 * Two entities with the same azienda and ser_buono key and an optional insert timestamp; Buoni
 * holds immagine as a byte array, and BuoniLW holds it as a string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    public class Buoni
    {
        [Key]
        public string azienda { get; set; }

        [Key]
        public string ser_buono { get; set; }

        public byte[] immagine { get; set; }

        public DateTime? dt_ins { get; set; }
    }

    public class BuoniLW
    {
        [Key]
        public string azienda { get; set; }

        [Key]
        public string ser_buono { get; set; }

        public string immagine { get; set; }

        public DateTime? dt_ins { get; set; }
    }
}
