/*
 * Two entity shapes over company and technician columns: AziendaPres is keyless and read-only to
 * Entity Framework Core, while AziendaRif marks piazihoc, picodtec and pirifazi with Key and adds
 * three descriptive string columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    [Keyless]
    public class AziendaPres
    {
        public string piazihoc { get; set; }
        public string pidenazi { get; set; }
        public string picodtec { get; set; }
        public string TEB_NAME001 { get; set; }
        public string pirifazi { get; set; }
    }

    /// <summary>
    /// Composite key of piazihoc, picodtec and pirifazi.
    /// </summary>
    public class AziendaRif
    {
        [Key]
        public string piazihoc { get; set; }

        [Key]
        public string picodtec { get; set; }

        [Key]
        public string pirifazi { get; set; }

        public string pinomede { get; set; }

        public string pilogurl { get; set; }

        public string pitextin { get; set; }
    }
}
