/*
 * Reduces the permission records fetched for an e-mail to a plain list of their unaccessableModule
 * names, one entry per record in server order, with duplicates and nulls kept. Request errors
 * rethrown by the common repository propagate to the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.RemoteRepository.Interface;
using WeldeRo.Services.Models;

namespace WeldeRo.RemoteRepository
{
    public class AppAccessRepository : IAppAccessRepository
    {

        ICommonRepository _commonRepository;
        public AppAccessRepository(ICommonRepository commonRepository)
        {
            _commonRepository = commonRepository;
        }
        public async Task<List<string>> AssignAppPermissions(string email)
        {
            var unaccessableModules = new List<string>();
            var appAccess = await _commonRepository.PermissionAccess(email);
            foreach (var accessModule in appAccess)
            {
                unaccessableModules.Add(accessModule.unaccessableModule);
            }
            return unaccessableModules;   
        }

    }
}
