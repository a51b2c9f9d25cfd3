/*
 * Opens the device's phone dialer or email composer through Xamarin.Essentials. Each method
 * catches every exception and writes it to the console, so neither method throws to its caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.Managers.Interfaces;

namespace WeldeRo.Managers
{
    public class SupportManager : ISupportManager
    {
        public SupportManager()
        {

        }

        /// <summary>
        /// Declared async but awaits nothing, so the returned task is already complete when the
        /// dialer call returns.
        /// </summary>
        public async Task PlacePhoneCall(string number)
        {
            try
            {
                Xamarin.Essentials.PhoneDialer.Open(number);
            }
            catch (ArgumentNullException anEx)
            {
                // Number was null or white space
                Console.WriteLine(anEx.Message);

            }
            catch (Xamarin.Essentials.FeatureNotSupportedException ex)
            {
                // Raised when the device has no dialer, in which case the call does nothing
                // visible to the user.
                Console.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public async Task SendEmail(string subject, string body, List<string> recipients)
        {
            try
            {
                // Only the subject, body and To recipients are set, and the composer opens with
                // these filled in.
                var message = new Xamarin.Essentials.EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients
                };
                // The returned task does not report whether the user actually sent the message.
                await Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fbsEx)
            {
                // Email is not supported on this device
                Console.WriteLine(fbsEx.Message);
            }
            catch (Exception ex)
            {
                // Some other exception occurred
                Console.WriteLine(ex.Message);
            }
        }
    }
}
