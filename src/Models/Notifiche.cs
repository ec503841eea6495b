using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// No key, so these rows are read only through EF Core; two notifications with equal values
    /// cannot be told apart by the context.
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
