/*
 * Send-message page contract: fetches employees and departments, sends a Notification reporting
 * success as a bool, and transforms a SendMessageDataModel through synchronous steps for
 * selection, population, search and filtering.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using WeldeRo.Services.Models;
using WeldeRo.DataModels;

namespace WeldeRo.Managers.Interfaces
{
    /// <summary>
    /// Manager to access the resources specific to the send message page.
    /// </summary>
    public interface ISendMessageManager
    {
        /// <summary>
        /// Get all employees in Company.
        /// </summary>
        Task<IList<KEmployee>> GetAllEmployees();
        Task<bool> SendNotification(Notification notification);
        Task<IList<string>> GetDepartments();

        /// <summary>
        /// Each of these synchronous helpers takes a SendMessageDataModel and returns one, so calls
        /// can be chained.
        /// </summary>
        SendMessageDataModel AddOrDeleteItemSelected(SendMessageDataModel SelectedItemList);
        SendMessageDataModel EmployeeDepartmentListPopulation(SendMessageDataModel searchDataModel);
        SendMessageDataModel SearchResultListGeneration(SendMessageDataModel searchDataModel, string selectedDepartment);
        SendMessageDataModel CheckSelectedItems(SendMessageDataModel searchDataModel, List<EmployeeDeparmentModel> selectionList);
        SendMessageDataModel PopuplateDepartmentData(SendMessageDataModel searchDataModel, IList<string> Departments);
        /// <summary>
        /// Narrows by department, search text and the selected item, all passed as strings.
        /// </summary>
        SendMessageDataModel FilterEmplpoyeeOrDepartments(SendMessageDataModel searchDataModel, string SelectedDepartment, string searchText, string selectedItem);
    }
}
