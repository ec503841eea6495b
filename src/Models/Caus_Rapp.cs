/*
 * Keyless Entity Framework Core shape of three string columns, read without change tracking.
 */
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    [Keyless]
    public class Caus_Rapp
    {
        public string crcodice { get; set; }
        public string crdescri { get; set; }
        public string crrifatt { get; set; }
    }
}
