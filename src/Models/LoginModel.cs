/*
 * Login request holding user name, password and tenant, all nullable strings.
 */
namespace DalnoVia.Models
{
    public class LoginModel
    {
        public string? Username { get; set; }
        public string? Password { get; set; }
        public string? Tenant { get; set; }
    }
}
