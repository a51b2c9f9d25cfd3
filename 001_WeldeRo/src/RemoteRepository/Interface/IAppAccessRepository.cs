using System.Collections.Generic;
using System.Threading.Tasks;

namespace WeldeRo.RemoteRepository.Interface
{
    /// <summary>
    /// Interface for updating the app access of the employees in the server
    /// </summary>
    public interface IAppAccessRepository
    {
        /// <summary>
        /// Assign app permissions to the employee based on their designation.
        /// </summary>
        Task<List<string>> AssignAppPermissions(string email);
    }
}
