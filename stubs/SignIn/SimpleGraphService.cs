// Stand-in for the organisation's directory service, which can't be had here: the signed-in
// account's directory entry, and an empty profile photo.
using System.IO;
using System.Threading.Tasks;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;

namespace WeldeRo.Common
{
    public class SimpleGraphService : ISimpleGraphService
    {
        public Task<KRegisteredEmployee> GetNameAsync()
        {
            return OrganisationDirectory.SignedInAsync();
        }

        public Task<MemoryStream> GetProfilePhoto()
        {
            return Task.FromResult(new MemoryStream());
        }
    }
}
