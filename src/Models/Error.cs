/*
 * Carries only the three error strings that other response types also embed.
 */
namespace DalnoVia.Models
{
    public partial class Error
    {
        public string? err_title { get; set; }
        public string? err_detail { get; set; }
        public string? err_status_code { get; set; }
    }
}
