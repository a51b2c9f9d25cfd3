/*
 * Backs a message-sending screen. Employee, department and notification calls go straight to the
 * common repository. The remaining methods build and filter the lists on a SendMessageDataModel
 * that the caller passes in; the model is changed in place and the same instance is returned. The
 * lists filled by EmployeeDepartmentListPopulation or PopuplateDepartmentData are the source that
 * FilterEmplpoyeeOrDepartments searches to rebuild SearchResultList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WeldeRo.DataModels;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.Services.Models;
using System.Linq;
using System.Runtime.CompilerServices;

namespace WeldeRo.Managers.Interfaces
{
    public class SendMessageManager : ISendMessageManager
    {
        ICommonRepository _commonManager;

        #region Properties
        public ObservableCollection<SendMessageDataModel> EmployeeDepartmentList { get; set; }
        public ObservableCollection<SendMessageDataModel> SearchResultList { get; set; }
        public ObservableCollection<SendMessageDataModel> SelectedItemList { get; set; }

        /// <summary>
        /// Holds the last list fetched by GetDepartments and is null until that method has run
        /// once.
        /// </summary>
        public IList<string> Departments { get; private set; }

        #endregion


        public SendMessageManager(ICommonRepository commonManager)
        {
            _commonManager = commonManager;

        }


        public async Task<IList<KEmployee>> GetAllEmployees()
        {
            var employees = await _commonManager.GetAllEmployees();
            return employees.ToList();
        }

        public async Task<Boolean> SendNotification(Notification notification)
        {
            var status = await _commonManager.SendNotification(notification);
            // Passes the repository's status through unchanged, so true means the repository
            // reported the notification as sent.
            return status == true ? true : false;
        }

        public SendMessageDataModel AddOrDeleteItemSelected(SendMessageDataModel searchDataModel)
        {
            // Items are matched by Name only, so two entries with the same name count as one; a
            // null model or null selection list leaves value null.
            var value = searchDataModel?.SelectedItemList?.Where(x => x.Name == searchDataModel.SelectedItem.Name).FirstOrDefault();
            // An entry is removed only when it is already listed and has been unchecked; in any
            // other case, including an item not yet listed, SelectedItem is appended.
            if (value != null && searchDataModel.SelectedItem.IsSelected == false)
            {
                searchDataModel.SelectedItemList?.Remove(value);
            }
            else
            {
                searchDataModel.SelectedItemList?.Add(searchDataModel.SelectedItem);
            }
            return searchDataModel;

        }

        public async Task<IList<string>> GetDepartments()
        {
            IList<string> result = await _commonManager.GetDepartments();
            // Keeps the fetched list on the manager so later code can read Departments without
            // another repository call.
            Departments = result;
            return Departments;
        }

        public SendMessageDataModel EmployeeDepartmentListPopulation(SendMessageDataModel searchDataModel)
        {
            foreach (var employee in searchDataModel?.EmployeeList)
            {
                // Only Name, Department and Email are copied, and entries are appended, so calling
                // this twice lists each employee twice.
                searchDataModel?.EmployeeDepartmentList?.Add(new EmployeeDeparmentModel { Name = employee?.Name, Department = employee?.Department, Email = employee?.Email });
            }
            return searchDataModel;
        }

        public SendMessageDataModel SearchResultListGeneration(SendMessageDataModel searchDataModel, string selectedDepartment)
        {
            // The Department match is exact and case-sensitive, and matches are appended to
            // SearchResultList rather than replacing what is already there.
            searchDataModel?.EmployeeList?.Where(x => x.Department == selectedDepartment)?.ToList()?.ForEach(x =>
            {
                searchDataModel?.SearchResultList?.Add(new EmployeeDeparmentModel { Name = x?.Name, Department = x?.Department, Email = x?.Email });
            });
            return searchDataModel;
        }

        public SendMessageDataModel CheckSelectedItems(SendMessageDataModel searchDataModel, List<EmployeeDeparmentModel> selectionList)
        {
            // For each result, every selection entry with the same Name is applied, so if a name
            // appears twice the later entry's IsSelected wins; results not named in the selection
            // keep their flag.
            foreach (var department in searchDataModel?.SearchResultList)
            {
                foreach (var item in selectionList)
                {
                    if (department.Name == item?.Name)
                    {
                        department.IsSelected = item.IsSelected;
                    }
                }
            }
            return searchDataModel;
        }

        public SendMessageDataModel PopuplateDepartmentData(SendMessageDataModel searchDataModel, IList<string> Departments)
        {
            foreach (var department in Departments)
            {
                // Each department becomes an entry with only Name set, added to both lists so the
                // full list and the current results start out the same.
                searchDataModel?.EmployeeDepartmentList?.Add(new EmployeeDeparmentModel { Name = department });
                searchDataModel?.SearchResultList?.Add(new EmployeeDeparmentModel { Name = department });
            }
            return searchDataModel;
        }

        public SendMessageDataModel FilterEmplpoyeeOrDepartments(SendMessageDataModel searchDataModel, string SelectedDepartment, string searchText, string selectedItem)
        {
            List<EmployeeDeparmentModel> response = new List<EmployeeDeparmentModel>();
            // Cleared first so a previous empty search does not leave the flag set.
            searchDataModel.NoSearchItemsFound = false;
            if (!String.IsNullOrEmpty(searchText))
            {
                // In "Employee" mode results are limited to the selected department; any other
                // value searches every entry in the list.
                if (selectedItem == "Employee")
                {
                    // Both sides are upper-cased, so a search for "ann" matches "Joanna".
                    response = searchDataModel?.EmployeeDepartmentList?.Where(c => c?.Department == SelectedDepartment && c.Name.ToUpper().Contains(searchText?.ToUpper()))?.ToList();

                }
                else
                {
                    response = searchDataModel?.EmployeeDepartmentList?.Where(c => c.Name.ToUpper().Contains(searchText?.ToUpper()))?.ToList();
                }
            }
            else
            {
                if (selectedItem == "Employee")
                {
                    response = searchDataModel?.EmployeeDepartmentList?.Where(x => x?.Department == SelectedDepartment)?.ToList();
                }
                else
                {
                    response = searchDataModel?.EmployeeDepartmentList?.ToList();
                }
            }
            // Assigns a new collection instead of clearing the old one, so anything still holding
            // the previous SearchResultList keeps the previous items.
            searchDataModel.SearchResultList = new ObservableCollection<EmployeeDeparmentModel>(response);
            if (searchDataModel.SearchResultList.Count == 0)
            {
                searchDataModel.NoSearchItemsFound = true;
            }
            return searchDataModel;
        }



    }
}
