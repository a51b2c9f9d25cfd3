// Device stand-in for Xam.Plugins.Settings, which the registry does not serve: each setting is a
// file in the device folder (WELDERO_DEVICE_DIR, by default under local application data).
using System;
using System.IO;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }

    class SettingsImplementation : ISettings
    {
        static string PathOf(string key)
        {
            var folder = Path.Combine(Environment.GetEnvironmentVariable("WELDERO_DEVICE_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WeldeRo"), "settings");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, key);
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            var path = PathOf(key);
            return File.Exists(path) ? int.Parse(File.ReadAllText(path)) : defaultValue;
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            File.WriteAllText(PathOf(key), value.ToString());
            return true;
        }
    }
}

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        int GetValueOrDefault(string key, int defaultValue);
        bool AddOrUpdateValue(string key, int value);
    }
}
