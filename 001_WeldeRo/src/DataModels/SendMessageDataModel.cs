/*
 * Holds the state of a list-and-search screen as bindable properties: the full list of
 * employee-department entries, a filtered result list, the chosen entries, employees, department
 * names, a flag for an empty search and one single selected entry. Every setter follows the same
 * pattern. It returns early when the new value equals the current one. Otherwise it stores the
 * value and calls the inherited OnPropertyChanged without arguments.
 */
using WeldeRo.Services.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WeldeRo.DataModels
{
    /// <summary>
    /// Derives from the same entry type that its collections hold, so it also carries that type's
    /// members, including the OnPropertyChanged that every setter calls.
    /// </summary>
    public class SendMessageDataModel : EmployeeDeparmentModel
    {
        ObservableCollection<EmployeeDeparmentModel> _employeeDepartmentList;
        public ObservableCollection<EmployeeDeparmentModel> EmployeeDepartmentList
        {
            get { return _employeeDepartmentList; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check.
                // Assigning a new collection with identical items still notifies, while adding or
                // removing items in place never reaches this setter.
                if (Equals(EmployeeDepartmentList, value))
                    return;

                _employeeDepartmentList = value;
                OnPropertyChanged();
            }
        }


        ObservableCollection<EmployeeDeparmentModel> _searchResultList;
        public ObservableCollection<EmployeeDeparmentModel> SearchResultList
        {
            get { return _searchResultList; }
            set
            {
                if (Equals(SearchResultList, value))
                    return;

                _searchResultList = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<EmployeeDeparmentModel> _selectedItemList;
        public ObservableCollection<EmployeeDeparmentModel> SelectedItemList
        {
            get { return _selectedItemList; }
            set
            {
                if (Equals(SelectedItemList, value))
                    return;

                _selectedItemList = value;
                OnPropertyChanged();
            }
        }

        IList<KEmployee> _employeeList;
        /// <summary>
        /// Unlike the ObservableCollection properties, an IList has no change events of its own, so
        /// only assigning a new list is announced here.
        /// </summary>
        public IList<KEmployee> EmployeeList
        {
            get { return _employeeList; }
            set
            {
                if (Equals(EmployeeList, value))
                    return;

                _employeeList = value;
                OnPropertyChanged();
            }
        }


        IList<string> _departments;
        public IList<string> Departments
        {
            get { return _departments; }
            set
            {
                if (Equals(Departments, value))
                    return;

                _departments = value;
                OnPropertyChanged();
            }
        }


        bool _noSearchItemsFound;
        public bool NoSearchItemsFound
        {
            get { return _noSearchItemsFound; }
            set
            {
                if (_noSearchItemsFound == value)
                    return;

                _noSearchItemsFound = value;
                OnPropertyChanged();
            }
        }

        EmployeeDeparmentModel _selectedItem;
        public EmployeeDeparmentModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value))
                    return;

                _selectedItem = value;
                OnPropertyChanged();
            }
        }
    }
}
