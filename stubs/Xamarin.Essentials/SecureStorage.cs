// Device stand-in for Xamarin.Essentials: secure storage keeps each key as a file in the device
// folder.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object Gate = new object();

        static string Folder => Path.Combine(FileSystem.AppDataDirectory, "securestorage");

        public static Task<string> GetAsync(string key)
        {
            lock (Gate)
            {
                var path = Path.Combine(Folder, key);
                return Task.FromResult(File.Exists(path) ? File.ReadAllText(path) : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (Gate)
            {
                Directory.CreateDirectory(Folder);
                // The value is written as plain text in a file, whereas Xamarin.Essentials keeps
                // it in the platform keychain or encrypted store.
                File.WriteAllText(Path.Combine(Folder, key), value);
                return Task.CompletedTask;
            }
        }

        public static bool Remove(string key)
        {
            lock (Gate)
            {
                var path = Path.Combine(Folder, key);
                var existed = File.Exists(path);
                File.Delete(path);
                return existed;
            }
        }

        public static void RemoveAll()
        {
            lock (Gate)
            {
                if (Directory.Exists(Folder))
                {
                    Directory.Delete(Folder, true);
                }
            }
        }
    }
}
