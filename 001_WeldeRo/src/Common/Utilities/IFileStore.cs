/*
 * Contract to save, fetch and delete a picture; saving defaults to location "temp".
 */
using System.IO;

namespace WeldeRo.Common.Utilities
{
    public interface IFileStore
    {
        void SavePicture(string name, Stream data, string location = "temp");
        string GetPicture();
        void DeletePicture();
    }
}
