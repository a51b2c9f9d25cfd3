/*
 * Keeps picture files in folders under the app's data directory. SavePicture writes a stream to a
 * named file, GetPicture returns a path from the temp folder, and DeletePicture removes that whole
 * folder. The class is registered with DependencyService through the assembly attribute.
 */
using System.IO;
using System.Linq;
using WeldeRo.Common.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileStore))]
namespace WeldeRo.Common.Utilities
{
    /// <summary>
    /// Keeps the profile picture in the app's data folder on the device.
    /// </summary>
    public class FileStore : IFileStore
    {
        static string Folder(string location) => Path.Combine(FileSystem.AppDataDirectory, location);

        public void SavePicture(string name, Stream data, string location = "temp")
        {
            Directory.CreateDirectory(Folder(location));
            using (var file = File.Create(Path.Combine(Folder(location), name)))
            {
                data.CopyTo(file);
            }
        }

        public string GetPicture()
        {
            // Returns the first path GetFiles lists, whose order isn't guaranteed; it returns null
            // when the folder is missing or empty.
            return Directory.Exists(Folder("temp")) ? Directory.GetFiles(Folder("temp")).FirstOrDefault() : null;
        }

        public void DeletePicture()
        {
            if (Directory.Exists(Folder("temp")))
            {
                Directory.Delete(Folder("temp"), true);
            }
        }
    }
}
