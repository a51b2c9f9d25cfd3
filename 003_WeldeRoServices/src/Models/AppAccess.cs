/*
 * Holds an access entry id, a module string and a role id.
 */
namespace WeldeRo.Services.Models
{
    public class AppAccess
    {
        public int appaccessId { get; set; }
        public string unaccessableModule { get; set; }
        public int approleid { get; set; }
    }
}
