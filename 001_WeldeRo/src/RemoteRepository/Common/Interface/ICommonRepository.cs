using System.Threading.Tasks;
using WeldeRo.Services.Models;
using System.Collections.Generic;
using WeldeRo.Functions.Roster.PageModels;

namespace WeldeRo.RemoteRepository.Common.Interface
{
    /// <summary>
    /// Common repository for functions which may be accessed by more than one page modules
    /// </summary>
    public interface ICommonRepository
    {
        /// <summary>
        /// Send push notification.
        /// </summary>
        Task<bool> SendNotification(Notification notification);

        /// <summary>
        /// Adding Employee to server.
        /// </summary>
        Task<string> AddEmployee(KEmployee kEmployee);

        /// <summary>
        /// Retrieving Employee from server.
        /// </summary>
        Task<KRegisteredEmployee> GetEmployeeByEmail(string email);

        /// <summary>
        /// Get all departments in Company.
        /// </summary>
        Task<IList<string>> GetDepartments();

        /// <summary>
        /// Get all employees in Company.
        /// </summary>
        Task<IList<KEmployee>> GetAllEmployees();

        /// <summary>
        /// Retrieving permissions from server.
        /// </summary>
        Task<IList<AppAccess>> PermissionAccess(string email);

        /// <summary>
        /// Retrieving shift timings
        /// </summary>
        Task<Shift> GetShiftTimings();
    }
}
