// Device stand-in for Xamarin.Essentials, whose netstandard build throws for every member the app
// calls: the app's data lives in the device folder (WELDERO_DEVICE_DIR, by default under local
// application data).
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("WELDERO_DEVICE_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WeldeRo");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
