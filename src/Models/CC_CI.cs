/*
 * CC_CI is a keyed entity of three code columns; CC_CIWiev is a keyless read shape with the same
 * three plus cicodice and cidescri, so EF Core never tracks it.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    public class CC_CI
    {

        [Key]
        public string picodazi { get; set; }

        [Key]
        public string picodchi { get; set; }

        [Key]
        public string picodint { get; set; }
    }

    [Keyless]
    public class CC_CIWiev
    {

        public string picodazi { get; set; }
        public string picodchi { get; set; }
        public string picodint { get; set; }
        public string cicodice { get; set; }
        public string cidescri { get; set; }

    }
}
