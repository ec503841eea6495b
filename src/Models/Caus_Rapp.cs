using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// Keyless, so rows are read only and are never tracked for updates.
    /// </summary>
    [Keyless]
    public class Caus_Rapp
    {
        public string crcodice { get; set; }
        public string crdescri { get; set; }
        public string crrifatt { get; set; }
    }
}
