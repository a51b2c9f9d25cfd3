using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace WeldeRo.Common.Utilities
{
    /// <summary>
    /// Fixed values of the app: support contacts, formats, cache keys and the test account.
    /// </summary>
    public static class Constants
    {
        public const string BackgroundImageSource = "BG_Image";
        public const string ContactMailid = "support@weldero.example";
        public const string ContactPhoneNo = "+61 2 5550 1234";
        public const string ContactSubjectSupport = "WeldeRo Support";
        public const string DateFormat_MM_DD_YYYY = "MM/dd/yyyy";
        public const string DisplayNameKey = "displayName";
        public const string EndPointGetAllEmployee = "Employee/GetAllEmployees";
        public const string NavigateToLoginScreen = "NavigateToLoginScreen";
        public const string NotificationNote = "Special characters are removed from the message.";
        public const string TestMailId = "test.user@weldero.example";
        public const string TestUserName = "Test User";

        /// <summary>
        /// The test account's password is the device's setting WELDERO_TEST_PASSWORD, not kept in
        /// the app; where it is not set, the test account can't sign in.
        /// </summary>
        public static string TestPassword => Environment.GetEnvironmentVariable("WELDERO_TEST_PASSWORD");

        public static readonly Color DisabledColor = Color.LightGray;
        public static readonly Color MainThemeColor = Color.FromHex("#007ACF");

        public static bool IsValidEmail(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
