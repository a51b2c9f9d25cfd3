using System.Threading.Tasks;
using System.Collections.Generic;
using WeldeRo.Services.Models;

namespace WeldeRo.Managers.Interfaces
{
    /// <summary>
    /// Intrerface containing the managment requests specific to the Support Page
    /// </summary>
    public interface ISupportManager
    {
        /// <summary>
        /// Place a phone call
        /// </summary>
        /// <param name="number">Number to place the call to</param>
        Task PlacePhoneCall(string number);

        /// <summary>
        /// Place an email
        /// </summary>
        /// <param name="subject">Subject of the email</param>
        /// <param name="body">Body of the email in HTML Format</param>
        /// <param name="recipients">Employee recipients</param>
        Task SendEmail(string subject, string body, List<string> recipients);
    }
}
