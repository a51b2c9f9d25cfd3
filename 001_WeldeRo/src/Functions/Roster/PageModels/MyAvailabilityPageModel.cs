/*
 * Lists the employee's availability entries and lets the user add or delete them. Each time the
 * view appears, LoadEmployeeRosterData replaces UIRosterDetails with a fresh list from the
 * availability manager behind a loading dialog, and the named ListView gets its selection handler
 * attached. Deleting goes through a yes/no alert and then the manager; a successful delete removes
 * the row locally and updates the empty-list message, while failures open the error page. Adding
 * dates pushes the calendar screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using WeldeRo.Common.Utilities;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Services.Utility;
using Xamarin.Forms;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class MyAvailabilityPageModel : BasePageModel
    {
        Command<UIRosterDetail> _deleteCommand;
        BaseCommand _addNewDatesCommand;
        IAvailabilityManager availabilityManager;
        ListView _list;
        /// <summary>
        /// Replaced as a whole on each load, while deletes edit it in place so the bound list
        /// updates row by row.
        /// </summary>
        ObservableCollection<UIRosterDetail> _UIRosterDetails;

        public Command<UIRosterDetail> DeleteCommand
        {
            get
            {


                return _deleteCommand;
            }
            set
            {
                if (Equals(DeleteCommand, value))
                    return;

                _deleteCommand = value;
                RaisePropertyChanged(nameof(DeleteCommand));
            }
        }


        public BaseCommand AddNewDatesCommand
        {
            get
            {

                return _addNewDatesCommand;
            }
            set
            {
                if (Equals(_addNewDatesCommand, value))
                    return;

                _addNewDatesCommand = value;
                RaisePropertyChanged(nameof(AddNewDatesCommand));
            }
        }

        /// <summary>
        /// Private handle looked up by name on each appearance so the selection handler can be
        /// attached.
        /// </summary>
        ListView list
        {
            get
            {
                return _list;
            }
            set
            {
                if (Equals(_list, value))
                    return;

                _list = value;


                RaisePropertyChanged(nameof(list));
            }
        }

        public ObservableCollection<UIRosterDetail> UIRosterDetails
        {
            get
            {
                return _UIRosterDetails;
            }
            private set
            {
                if (Equals(UIRosterDetails, value))
                    return;

                _UIRosterDetails = value;
                RaisePropertyChanged(nameof(UIRosterDetails));
            }
        }


        public MyAvailabilityPageModel(ICacheService cacheService,
               ISimpleGraphService simpleGraphService,
               IAuthService authService,
               IAvailabilityManager availabilityManager,
                IBaseManager baseManager)
                : base(cacheService, simpleGraphService, authService, baseManager)
        {
            _cacheService = cacheService;

            // The delete command only opens the confirmation dialog; the delete call happens after
            // the user answers.
            DeleteCommand = new Command<UIRosterDetail>((item) =>
            {
                ShowConfirmationDialog(item);
            });

            AddNewDatesCommand = new BaseCommand(AddNewDatesCommandAsync);

            this.availabilityManager = availabilityManager;
            Title = AppResources.Availability;

        }

        /// <summary>
        /// LoadEmployeeRosterData is async void, so the hamburger and list setup below run while
        /// the load is still in progress.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            //1.Call calls the service to get available date from back end and make that available in the UI
            LoadEmployeeRosterData();
            DisableHamburgerItems();
            list = CurrentPage.FindByName<ListView>("list");
            if (list != null)
            {
                // Removing before adding keeps a single handler even though this runs on every
                // appearance; removing a handler that is not attached does nothing.
                list.ItemSelected -= new EventHandler<SelectedItemChangedEventArgs>(List_ItemSelected);
                list.ItemSelected += new EventHandler<SelectedItemChangedEventArgs>(List_ItemSelected);
            }
        }

        /// <summary>
        /// Clearing the selection keeps rows from staying highlighted and lets the same row be
        /// tapped again.
        /// </summary>
        void List_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        async void AddNewDatesCommandAsync(object obj)
        {
            await CoreMethods.PushPageModel<CalendarPageModel>();
        }

        async void ShowConfirmationDialog(UIRosterDetail item)
        {
            try
            {
                // The row stays marked while the alert is open and is unmarked if the user answers
                // No.
                item.IsItemSelected = true;
                var result = await Application.Current.MainPage.DisplayAlert(AppResources.Title_Alert, AppResources.MSG_Delete_Confirmation, AppResources.Yes, AppResources.No);
                if (result)
                {
                    // The loading dialog covers the token refresh and delete call and is dismissed
                    // when the using block ends.
                    using (var dialog = UserDialogs.Instance.Loading(null, null, null, true))
                    {
                        await RefreshToken();
                        var deleteResult = await availabilityManager.DeleteRoster(item.RosterId);
                        if (deleteResult)
                        {
                            // The row is removed locally only after DeleteRoster returns true.
                            UIRosterDetails.Remove(item);

                            HideAndShowDataNotFoundMessage();
                        }
                        else
                        {
                            await CoreMethods.PushPageModel<ErrorPageModel>();
                        }
                    }
                }
                else
                {
                    item.IsItemSelected = false;
                }

            }
            catch (Exception e)
            {
                // The method is async void, so exceptions are caught here; otherwise they would
                // not reach any caller. The row is unmarked and the retry screen opened.
                Console.WriteLine(e.Message);
                item.IsItemSelected = false;
                await CoreMethods.PushPageModel<ErrorPageModel>();

            }

        }

        async void LoadEmployeeRosterData()
        {
            try
            {
                // The loading dialog stays up through the token refresh and the fetch.
                using (var dialog = UserDialogs.Instance.Loading(null, null, null, true))
                {
                    await RefreshToken();
                    IList<UIRosterDetail> data = await availabilityManager.LoadEmployeeData();

                    // The new ObservableCollection constructor throws on a null list, which lands
                    // in the catch and opens the error page, so the null check below never sees
                    // null.
                    UIRosterDetails = new ObservableCollection<UIRosterDetail>(data);


                    if (UIRosterDetails != null)
                    {
                        HideAndShowDataNotFoundMessage();

                    }
                    else
                    {
                        await CoreMethods.PushPageModel<ErrorPageModel>();
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                await CoreMethods.PushPageModel<ErrorPageModel>();
            }


        }
        /// <summary>
        /// Passes an empty string when rows exist and the no-availability text otherwise; deleting
        /// the only remaining row, for example, leaves Count at 0 and brings the message up.
        /// </summary>
        void HideAndShowDataNotFoundMessage()
        {
            string notFound = UIRosterDetails.Count > 0 ? String.Empty : AppResources.MSG_No_Availability;
            ShowDataNotFoundError(notFound);
        }
    }
}
