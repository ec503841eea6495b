using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;


namespace DalnoVia.Models
{
    /// <summary>
    /// Keyless lookup of payment codes and descriptions.
    /// </summary>
    [Keyless]
    public class Pagam
    {
        public string? pacodice { get; set; }
        public string? padescri { get; set; }

    }
}
