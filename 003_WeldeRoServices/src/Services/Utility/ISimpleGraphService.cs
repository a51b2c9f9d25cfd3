/*
 * Declares async fetches of a KRegisteredEmployee and of a profile photo stream.
 */
using System.IO;
using System.Threading.Tasks;
using WeldeRo.Services.Models;

namespace WeldeRo.Services.Services.Utility
{
    public interface ISimpleGraphService
    {
        Task<KRegisteredEmployee> GetNameAsync();
        Task<MemoryStream> GetProfilePhoto();
    }
}
