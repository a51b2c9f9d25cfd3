// Stand-in for the Android head's MainActivity, which needs the Xamarin.Android workload that
// these machines lack: starts the app on the Android platform stand-in and prints each page as it
// appears. Alerts, prompts and action sheets are answered on standard input.
namespace AndroidHost
{
    public class Program
    {
        public static void Main(string[] args)
        {
            new AndroidPlatform().Run(() => new WeldeRo.App());
        }
    }
}
