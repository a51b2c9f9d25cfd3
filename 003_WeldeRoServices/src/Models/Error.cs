/*
 * Carries an error code, a message and a flag marking an error.
 */
namespace WeldeRo.Services.Models
{
    public class Error
    {
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        public bool isError { get; set; }
    }
}
