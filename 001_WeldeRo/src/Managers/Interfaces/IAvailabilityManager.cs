using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.Functions.Roster.PageModels;

namespace WeldeRo.Managers.Interfaces
{
    /// <summary>
    /// All the management requestes owned by the Availibilty Module
    /// </summary>
    public interface IAvailabilityManager
    {
        /// <summary>
        /// To load the roster details of the employee
        /// </summary>
        Task<IList<UIRosterDetail>> LoadEmployeeData();

        /// <summary>
        /// To delete the availibily of an employee based on the RosterId
        /// </summary>
        /// <param name="rosterId">Roster identifier</param>
        Task<bool> DeleteRoster(int rosterId);
    }
}
