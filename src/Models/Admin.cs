/*
 * Administrator login record: numeric key AId, a name and a password.
 */
namespace OnlineElectronicsShopping.Models
{
    public class Admin
    {
        public int AId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
