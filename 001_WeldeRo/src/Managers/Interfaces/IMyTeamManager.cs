using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.Services.Models;

namespace WeldeRo.Managers.Interfaces
{
    /// <summary>
    /// Interface describing the management operations associated with Team page.
    /// </summary>
    public interface IMyTeamManager
    {
        /// <summary>
        /// Method to retrieve the list of departments.
        /// </summary>
        /// <returns>A list of department.</returns>
        Task<IList<string>> GetDepartments();

        /// <summary>
        /// Method to load the list of the employee's availability
        /// </summary>
        /// <returns>List of availability for certain date and department</returns>
        Task<IList<EmployeeRoster>> LoadAvailability(string date, string department);
    }
}
