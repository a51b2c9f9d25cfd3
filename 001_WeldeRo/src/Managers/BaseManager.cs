/*
 * Produces the list of app module names to disable for the cached employee e-mail, using the
 * permission lookup in the access repository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.Managers.Interfaces;
using WeldeRo.RemoteRepository.Interface;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;

namespace WeldeRo.Managers
{
    public class BaseManager : IBaseManager
    {
        IAppAccessRepository _appAccessRepository;
        ICacheService _cacheService;
        public BaseManager(IAppAccessRepository appAccessRepository, ICacheService cacheService)
        {
            _appAccessRepository = appAccessRepository;
            _cacheService = cacheService;
        }

        public async Task<IList<string>> AppFeaturesDisable()
        {
            var appAccess = new List<string>();
            // With no e-mail cached, email is null and no permission call is made.
            var email = (await _cacheService.GetCachedStringAsync("EmployeeEmailKey"))?.ToString().Trim();
            // Trimming first means a whitespace-only cached value is treated like a missing one
            // and also yields an empty list. Errors from the permission request are not caught
            // here and reach the caller.
            if(!string.IsNullOrEmpty(email))
            {
                appAccess = await _appAccessRepository.AssignAppPermissions(email);
            }
            return appAccess;
        }

    }
}
