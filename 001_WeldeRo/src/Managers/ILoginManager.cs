using System.Threading.Tasks;
using WeldeRo.Services.Models;

namespace WeldeRo.Managers
{
    /// <summary>
    /// This Interface has all the manager methods for the login page.
    /// </summary>
    public interface ILoginManager
    {
        /// <summary>
        /// Returns nothing, so callers learn of success only through what was saved.
        /// </summary>
        Task GetAndSaveProfile();
        /// <summary>
        /// Takes no arguments, so it works from employee data already held.
        /// </summary>
        Task<Error> RegisterEmployeeInfo();
        Task<KRegisteredEmployee> GetEmployeeByEmail(string email);
    }
}
