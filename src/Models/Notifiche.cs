using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// No key here; the contexts that map the PINOTIFI table key it on picodazi plus piserial.
    /// </summary>
    [Keyless]
    public class Notifiche
    {
        public string? picodazi { get; set; }

        public string? picodtec { get; set; }
        public string? piserial { get; set; }
        public DateTime? pidattim { get; set; }

    }
}
