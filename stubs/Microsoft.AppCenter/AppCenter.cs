// Telemetry service stand-in for Microsoft.AppCenter and Microsoft.AppCenter.Crashes, which the
// registry does not serve: starting it does nothing.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
