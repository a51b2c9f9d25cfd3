using Acr.UserDialogs;
using WeldeRo.Common.CustomRenderer;
using WeldeRo.Common.Utilities;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace WeldeRo.Functions.Roster.PageModels
{
    /// <summary>
    /// Team page model.
    /// </summary>
    public class TeamsPageModel : BasePageModel
    {
        #region -Private Property Declaration-
        /// <summary>
        /// Department command
        /// </summary>
        Command departmentCmd;

        /// <summary>
        /// The team details.
        /// </summary>
        ObservableCollection<EmployeeRoster> teamDetails;

        /// <summary>
        /// Departments in the team
        /// </summary>
        IList<string> department;

        /// <summary>
        /// Selected department in the team
        /// </summary>
        string selectedDept;

        /// <summary>
        /// Minimum date
        /// </summary>
        DateTime minDate;

        /// <summary>
        /// Selected date
        /// </summary>
        DateTime selectedDate;

        /// <summary>
        /// My team manager
        /// </summary>
        IMyTeamManager myTeamManager;
        #endregion

        #region -Public Property Declaration-

        /// <summary>
        /// Gets or sets the department command.
        /// </summary>
        /// <value>The department command.</value>
        public Command DepartmentCommand
        {
            get { return departmentCmd; }
            set
            {
                if (Equals(departmentCmd, value))
                {
                    return;
                }
                departmentCmd = value;
                RaisePropertyChanged("DepartmentCommand");
            }
        }

        /// <summary>
        /// Gets or sets the team detail.
        /// </summary>
        /// <value>The team detail.</value>
        public ObservableCollection<EmployeeRoster> TeamDetails
        {
            get { return teamDetails; }
            private set
            {
                if (Equals(TeamDetails, value))
                {
                    return;
                }
                teamDetails = value;
                RaisePropertyChanged("TeamDetails");
            }
        }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public IList<string> Departments
        {
            get { return department; }
            private set
            {
                if (Equals(Departments, value))
                {
                    return;
                }
                department = value;
                RaisePropertyChanged("Departments");
            }
        }

        /// <summary>
        /// Gets or sets the selected department.
        /// </summary>
        /// <value>The selected department.</value>
        public string SelectedDepartment
        {
            get { return selectedDept; }
            set
            {
                if (string.Equals(selectedDept, value, StringComparison.Ordinal))
                {
                    return;
                }
                selectedDept = value;
                RaisePropertyChanged("SelectedDepartment");
            }
        }

        /// <summary>
        /// Gets or sets the minimum date.
        /// </summary>
        /// <value>The minimum date.</value>
        public DateTime MinDate
        {
            get { return minDate; }
            set
            {
                if (Equals(minDate, value))
                    return;
                minDate = value;
                RaisePropertyChanged("MinDate");

            }
        }

        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        /// <value>The selected date.</value>
        public DateTime SelectedDate
        {
            get
            {
                return selectedDate;
            }
            set
            {
                if (Equals(selectedDate, value))
                    return;
                selectedDate = value;
                RaisePropertyChanged("SelectedDate");

            }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="T:WeldeRo.Functions.Roster.PageModels.TeamsPageModel"/> class.
        /// </summary>
        /// <param name="cacheService">Cache service.</param>
        /// <param name="simpleGraphService">Simple graph service.</param>
        /// <param name="authService">Auth service.</param>
        /// <param name="myTeamManager">My team manager.</param>
        /// <param name="baseManager">Base manager.</param>
        public TeamsPageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService, IAuthService authService, IMyTeamManager myTeamManager, IBaseManager baseManager) : base(cacheService, simpleGraphService, authService, baseManager)
        {
            this.myTeamManager = myTeamManager;

            Title = AppResources.My_Team;

            DepartmentCommand = new Command(DepartmentSelected);
        }

        #region -Override Methods-
        /// <summary>
        /// Runs each time the page appears, so state is rebuilt from scratch rather than kept from
        /// the previous visit. The date resets to today, and the department list is refetched
        /// before the picker handlers are attached.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            //Clean values and build fresh.
            this.TeamDetails = new ObservableCollection<EmployeeRoster>();
            this.Departments = new List<string>();
            this.SelectedDate = DateTime.Today;
            MinDate = DateTime.Today;
            DisableHamburgerItems();
            using (UserDialogs.Instance.Loading())
            {
                await GetAllDepartments();
            }

            // Handlers are looked up by element name on the current page. If a control is renamed
            // in the XAML, FindByName returns null and the handler is silently never attached.
            DatePicker dateTime = CurrentPage.FindByName<DatePicker>("DateSelection");
            if (dateTime != null)
            {
                // The handler is removed before it is added, because this method runs on every
                // appearance. Without the removal, each visit would add another subscription, and
                // one date change would trigger several loads.
                dateTime.DateSelected -= Dateselected_DateSelected;
                dateTime.DateSelected += Dateselected_DateSelected;
            }
            var deptPicker = CurrentPage.FindByName<PickerCtrl>("DepartmentPicker");
            if (deptPicker != null)
            {
                // Same unsubscribe-then-subscribe rule as the date picker, so one selection
                // triggers exactly one availability load.
                deptPicker.SelectedIndexChanged -= DepartmentSelectedAsync;
                deptPicker.SelectedIndexChanged += DepartmentSelectedAsync;
            }
        }

        /// <summary>
        /// Dateselecteds the date selected.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        public async void Dateselected_DateSelected(object sender, EventArgs e)
        {
            var dt = (DatePicker)sender;
            if (dt != null)
            {
                DatePicker datepicker = dt;
                SelectedDate = datepicker.Date;
            }
            //Call the LoadTeams Availability method now
            using (UserDialogs.Instance.Loading())
            {
                await LoadTeamsAvailability();
            }
        }

        /// <summary>
        /// Departments the selected async.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        public async void DepartmentSelectedAsync(object sender, EventArgs e)
        {
            // The direct cast throws if the sender is not a Picker, so the null check below only
            // covers a null sender.
            var deptPicker = (Picker)sender;
            if (deptPicker != null)
            {
                Picker deptPickerData = deptPicker;
                // A picker with no selected item keeps the current department instead of clearing
                // it, so a deselection never sends a null department to the load.
                this.SelectedDepartment = deptPickerData?.SelectedItem != null ? deptPickerData.SelectedItem.ToString() : this.SelectedDepartment;
            }

            //Call the LoadTeams Availability method now
            using (UserDialogs.Instance.Loading())
            {
                await LoadTeamsAvailability();
            }
        }
        #endregion

        #region -Models & Methods Starts-
        /// <summary>
        /// Departments the selected.
        /// </summary>
        /// <param name="sender">Sender.</param>
        private void DepartmentSelected(object sender)
        {
            PickerCtrl deptPicker = CurrentPage.FindByName<PickerCtrl>("DepartmentPicker");
            deptPicker?.Focus();
        }

        /// <summary>
        /// Loads the teams availability.
        /// </summary>
        /// <returns>The teams availability.</returns>
        private async Task LoadTeamsAvailability()
        {
            try
            {
                //Refresh the token prior to API call
                await RefreshToken();
                var date = (SelectedDate.Date).ToString(Constants.DateFormat_MM_DD_YYYY);

                // The date is sent as a formatted string using only the date part. For example, a
                // selection at 3pm on day 5 of month 7 of year 2024 becomes "07/05/2024" if the
                // constant is that MM/dd/yyyy pattern.
                var rosterDetails = (await myTeamManager.LoadAvailability(date, SelectedDepartment))?.ToList();

                if (rosterDetails != null)
                {
                    // TeamDetails can be null here when a load runs before ViewIsAppearing has set
                    // it, so it is created on demand.
                    if (TeamDetails == null)
                    {
                        TeamDetails = new ObservableCollection<EmployeeRoster>();
                    }
                    // The existing collection is cleared and refilled rather than replaced.
                    // Bindings then receive item changes on the same instance, and results from an
                    // earlier date or department never linger.
                    TeamDetails.Clear();
                    if (rosterDetails.Count > 0)
                    {
                        rosterDetails.ForEach(x =>
                        {
                            TeamDetails.Add(x);
                        });
                    }

                    // This runs after every successful load, including an empty result, so the "no
                    // team member" message matches the current list.
                    this.HideAndShowDataNotFoundMessage();
                }
                else
                {
                    // A null result from the manager is treated as a failure and opens the error
                    // page. An empty list is not treated this way and only shows the empty
                    // message.
                    await CoreMethods.PushPageModel<ErrorPageModel>(typeof(ErrorPageModel), false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // A failed load clears the earlier date's or department's roster and opens the
                // error page, as a null result does.
                TeamDetails?.Clear();
                await CoreMethods.PushPageModel<ErrorPageModel>(typeof(ErrorPageModel), false);
            }
        }

        /// <summary>
        /// Gets all departments.
        /// </summary>
        /// <returns>The all departments.</returns>
        private async Task GetAllDepartments()
        {
            try
            {
                //Refresh the token prior to API call
                await RefreshToken();
                this.Departments = await myTeamManager.GetDepartments();
                if (Departments != null)
                {
                    // The cached "DepartmentKey" restores the preferred department. The match is
                    // an exact ordinal string equality, so a value that differs only by case falls
                    // back to the first department.
                    string departmentKey = await _cacheService.GetCachedStringAsync("DepartmentKey");
                    var dept = Departments.Where(d => d.Equals(departmentKey)).ToList();
                    if (dept.Count > 0)
                    {
                        SelectedDepartment = dept[0];
                    }
                    else
                    {
                        // With no cached match, the first department is chosen. An empty list
                        // gives null, and the load still runs with a null department.
                        SelectedDepartment = Departments?.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ShowError(AppResources.generic_error_message);
            }
            // Availability loads even when fetching departments failed, so the page always
            // attempts one roster request for today on appearance.
            await LoadTeamsAvailability();
        }

        /// <summary>
        /// Hides a team and available items when data not found.
        /// </summary>
        private void HideAndShowDataNotFoundMessage()
        {
            //No items return to screen
            string errorMessage = TeamDetails.Count > 0 ? string.Empty : AppResources.MSG_No_TeamMember;

            //Hide and Show the list
            this.ShowDataNotFoundError(errorMessage);
        }

        #endregion
    }
}
