// Device stand-in for Xamarin.Essentials: the dialer and the mail composer write what they were
// asked to open on the console and keep it for a test to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static string LastNumber { get; private set; }

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            LastNumber = number;
            Console.WriteLine("Dialer: " + number);
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static EmailMessage LastMessage { get; private set; }

        public static Task ComposeAsync(EmailMessage message)
        {
            LastMessage = message;
            Console.WriteLine("Mail composer: to " + string.Join(", ", message.To) + ", subject " + message.Subject);
            return Task.CompletedTask;
        }
    }
}
