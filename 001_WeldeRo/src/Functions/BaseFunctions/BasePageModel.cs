/*
 * Provides the shared view-model base for the app's pages: menu and home item lists, user name and
 * picture, notification list, error banners and the commands bound to the header and side menu.
 * The constructor creates all commands, fills the menu, home items and user details on first
 * construction, subscribes to connectivity changes and sets the background image. Feature names
 * fetched from the base manager are held in a static list shared by every page model and are used
 * to filter menu entries out. Error text shown through ShowError clears itself five seconds later
 * through a timer, while no-data text stays until it is cleared. Navigation goes through
 * FreshMvvm's CoreMethods, and the navigate command is guarded by the isClicked flag so that
 * overlapping taps are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using WeldeRo.Common.Enum;
using WeldeRo.Common.Utilities;
using WeldeRo.DashBoard;
using WeldeRo.DashBoard.Home;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Managers;
using WeldeRo.Resources;
using WeldeRo.Services.Services.Utility;
using MvvmHelpers;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using FeaturesEnum = WeldeRo.Common.Enum.Features;

namespace WeldeRo.Functions.BaseFunctions
{
    public class BasePageModel: FreshBasePageModel
    {
        #region Fileds
        /// <summary>
        /// Set by Navigate_CommandAsync while a navigation is awaited, so that a second tap
        /// arriving before the first one finishes returns at once.
        /// </summary>
        bool _isClicked;
        internal bool isClicked
        {
            get => _isClicked;
            set
            {
                if (_isClicked == value)
                    return;

                _isClicked = value;
                RaisePropertyChanged(nameof(isClicked));
            }
        }
        public IAuthService _authService;

        public ISimpleGraphService _simpleGraphService;
        public ICacheService _cacheService;
        public Managers.Interfaces.IBaseManager _baseManager;
        private Command burgerButtonCommand;
        /// <summary>
        /// Every property in this class keeps the same rule: assigning a value equal to the current
        /// one returns early, so no change notification is raised and bindings are not refreshed
        /// needlessly.
        /// </summary>
        public Command BurgerButtonCommand
        {
            get { return burgerButtonCommand; }
            set
            {
                if (Equals(burgerButtonCommand, value))
                    return;

                burgerButtonCommand = value;
                RaisePropertyChanged(nameof(BurgerButtonCommand));
            }
        }
        private Command backButtonCommand;
        public Command BackButtonCommand
        {
            get { return backButtonCommand; }
            set
            {
                if (Equals(backButtonCommand, value))
                    return;

                backButtonCommand = value;
                RaisePropertyChanged(nameof(BackButtonCommand));
            }
        }
        private Command homeButtonCommand;
        public Command HomeButtonCommand
        {
            get { return homeButtonCommand; }
            set
            {
                if (Equals(homeButtonCommand, value))
                    return;

                homeButtonCommand = value;
                RaisePropertyChanged(nameof(HomeButtonCommand));
            }
        }
        private Command closeAllExpandedNotificationCommand;
        public Command CloseAllExpandedNotificationCommand
        {
            get { return closeAllExpandedNotificationCommand; }
            set
            {
                if (Equals(closeAllExpandedNotificationCommand, value))
                    return;

                closeAllExpandedNotificationCommand = value;
                RaisePropertyChanged(nameof(CloseAllExpandedNotificationCommand));
            }
        }
        private Command outside_TappedCommand;
        public Command Outside_TappedCommand
        {
            get { return outside_TappedCommand; }
            set
            {
                if (Equals(outside_TappedCommand, value))
                    return;

                outside_TappedCommand = value;
                RaisePropertyChanged(nameof(Outside_TappedCommand));
            }
        }
        private Command deleteAllNotificationCommand;
        public Command DeleteAllNotificationCommand
        {
            get { return deleteAllNotificationCommand; }
            set
            {
                if (Equals(deleteAllNotificationCommand, value))
                    return;

                deleteAllNotificationCommand = value;
                RaisePropertyChanged(nameof(DeleteAllNotificationCommand));
            }
        }
        private Command navigate_Command;
        public Command Navigate_Command
        {
            get { return navigate_Command; }
            set
            {
                if (Equals(navigate_Command, value))
                    return;

                navigate_Command = value;
                RaisePropertyChanged(nameof(Navigate_Command));
            }
        }
        private Command openAndLoadNotificationCommand;
        public Command OpenAndLoadNotificationCommand
        {
            get { return openAndLoadNotificationCommand; }
            set
            {
                if (Equals(openAndLoadNotificationCommand, value))
                    return;

                openAndLoadNotificationCommand = value;
                RaisePropertyChanged(nameof(OpenAndLoadNotificationCommand));
            }
        }
        private bool isVisibleTapoutside;
        public bool IsVisibleTapoutside
        {
            get { return isVisibleTapoutside; }
            set
            {
                if (isVisibleTapoutside == value)
                    return;

                isVisibleTapoutside = value;
                RaisePropertyChanged(nameof(IsVisibleTapoutside));
            }
        }
        private string title;
        public string Title
        {
            get { return this.title; }
            set
            {
                // Title and the other string properties compare with ordinal equality, so a change
                // of case alone still counts as a change and raises a notification.
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;

                title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }
        private string userName;
        public string UserName
        {
            get { return this.userName; }
            set
            {
                if (string.Equals(userName, value, StringComparison.Ordinal))
                    return;

                userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        private string backgroundViewSource;
        public string BackgroundViewSource
        {
            get { return this.backgroundViewSource; }
            set
            {
                if (string.Equals(backgroundViewSource, value, StringComparison.Ordinal))
                    return;

                backgroundViewSource = value;
                RaisePropertyChanged(nameof(BackgroundViewSource));
            }
        }
        private ImageSource userImage;
        public ImageSource UserImage
        {
            get { return this.userImage; }
            set
            {
                if (Equals(userImage, value))
                    return;

                userImage = value;
                RaisePropertyChanged(nameof(UserImage));
            }
        }

        /// <summary>
        /// Static, so one list is shared by all page models; once one page has fetched it,
        /// DisableHamburgerItems on any other page reuses it rather than calling the manager again.
        /// </summary>
        public static List<string> disableFeaturesList { get; set; }


        #endregion

        #region Handling Error

        private bool _isError;
        public bool IsError
        {
            get { return _isError; }
            set
            {
                if (_isError == value)
                    return;
                _isError = value;

                RaisePropertyChanged(nameof(IsError));
            }
        }
        private bool _isDataError;
        public bool IsDataError
        {
            get { return _isDataError; }
            set
            {
                if (_isDataError == value)
                    return;
                _isDataError = value;
                RaisePropertyChanged(nameof(IsDataError));
            }
        }
        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    return;

                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
                // Each real change of the message re-evaluates the timer; a non-empty message
                // starts the countdown and an empty one stops it.
                EnableTimer();
            }
        }

        /// <summary>
        /// 5000 ms interval; when it elapses ClearError empties the error, which in turn disables
        /// the timer again through EnableTimer.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(5000);
        /// <summary>
        /// Reads the backing field, so it must run after _errorMessage has been assigned. For
        /// example, ShowError("No network") enables the timer, five seconds later ClearError calls
        /// ShowError(""), IsError becomes false, ErrorMessage becomes empty and this method turns
        /// the timer off.
        /// </summary>
        public void EnableTimer()
        {
            if (!string.IsNullOrEmpty(_errorMessage))
            {
                timer.Enabled = true;
            }
            else
            {
                timer.Enabled = false;
            }

            // The handler is removed before it is added, so it is attached once however often
            // the message changes.
            timer.Elapsed -= ClearError;
            timer.Elapsed += ClearError;
        }

        /// <summary>
        /// Raised by the timer on its own schedule, not by the page; it routes through ShowError so
        /// that IsError and ErrorMessage are reset together.
        /// </summary>
        void ClearError(object sender, System.Timers.ElapsedEventArgs e)
        {
            ShowError(String.Empty);
        }
        private string _noDataError;
        public string NoDataError
        {
            get { return _noDataError; }
            set
            {
                // Unlike ErrorMessage, this setter starts no timer, so a no-data message stays
                // visible until ShowDataNotFoundError is called with an empty string.
                if (string.Equals(_noDataError, value, StringComparison.Ordinal))
                    return;

                _noDataError = value;
                RaisePropertyChanged(nameof(NoDataError));
            }
        }

        #endregion
        public BasePageModel()
        {

        }

        #region HamburgurName
        private ObservableCollection<NavigationItems> _hamburgerItems;
        public ObservableCollection<NavigationItems> hamburgerItems
        {
            get { return _hamburgerItems; }
            set
            {
                if (Equals(_hamburgerItems, value))
                    return;

                _hamburgerItems = value;
                RaisePropertyChanged(nameof(hamburgerItems));
            }
        }
        private ObservableCollection<NavigationItems> _HomeItems;
        public ObservableCollection<NavigationItems> HomeItems
        {
            get { return _HomeItems; }
            set
            {
                if (Equals(_HomeItems, value))
                    return;

                _HomeItems = value;
                RaisePropertyChanged(nameof(HomeItems));
            }
        }
        private ObservableCollection<NavigationItems> _HamburgerDownItems;
        public ObservableCollection<NavigationItems> hamburgerDownItems
        {
            get { return _HamburgerDownItems; }
            set
            {
                if (Equals(_HamburgerDownItems, value))
                    return;

                _HamburgerDownItems = value;
                RaisePropertyChanged(nameof(hamburgerDownItems));
            }
        }

        private ObservableCollection<NotificationDisplayModel> _notificationDisplayModels;
        public ObservableCollection<NotificationDisplayModel> notificationDisplayModels
        {
            get { return _notificationDisplayModels; }
            set
            {
                if (Equals(_notificationDisplayModels, value))
                    return;

                _notificationDisplayModels = value;
                RaisePropertyChanged(nameof(notificationDisplayModels));
            }
        }

        #endregion
        /// <summary>
        /// Order matters here: the menu list must exist before LoadHamburgerData adds to it, and
        /// LoadHomeItems must run after LoadHamburgerData because it copies from the menu list.
        /// LoadUser is async void, so UserName and UserImage may be filled in after the constructor
        /// has returned.
        /// </summary>
        public BasePageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService, Services.Services.Utility.IAuthService authService, Managers.Interfaces.IBaseManager baseManager)
        {
            _cacheService = cacheService;
            // Menu and home items are kept when they already hold data and otherwise replaced with
            // empty collections, so the later Count check decides whether the default entries are
            // loaded.
            hamburgerItems = (hamburgerItems != null && hamburgerItems.Count != 0) ? hamburgerItems : new ObservableCollection<NavigationItems>();
            HomeItems = HomeItems != null ? HomeItems : new ObservableCollection<NavigationItems>();
            _baseManager = baseManager;
            _authService = authService;
            _simpleGraphService = simpleGraphService;
            IsVisibleTapoutside = false;
            IsError = false;
            hamburgerDownItems = new ObservableCollection<NavigationItems>();
            BurgerButtonCommand = new Command(MenuCommandAsync);
            HomeButtonCommand = new Command(HomeButtonCommandAsync);
            Outside_TappedCommand = new Command(Outside_TappedCommandAsync);
            Navigate_Command = new Command(Navigate_CommandAsync);
            BackButtonCommand = new Command(BackButtonCommandAsync);
            CloseAllExpandedNotificationCommand = new Command(CloseAllExpandedNotification);
            OpenAndLoadNotificationCommand = new Command(OpenAndLoadNotificationCommandAsync);
            DeleteAllNotificationCommand = new Command(DeleteAllNotificationCommandAsync);
            // The default items and user details are loaded only when the menu is still empty.
            if (hamburgerItems.Count == 0)
            {
                LoadHamburgerData();
                LoadUser();
                LoadHomeItems();                
            }

            // The connectivity plugin's Current is a shared instance, so its event holds this page
            // model only weakly: a page model that is gone can be collected, and its handler then
            // removes itself. The check below covers the case where the app is already offline
            // before any change event arrives.
            var pageModel = new WeakReference<BasePageModel>(this);
            void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
            {
                if (pageModel.TryGetTarget(out var target))
                    target.Current_ConnectivityChanged(sender, e);
                else
                    CrossConnectivity.Current.ConnectivityChanged -= ConnectivityChanged;
            }
            CrossConnectivity.Current.ConnectivityChanged += ConnectivityChanged;
            if (!CrossConnectivity.Current.IsConnected)
            {
                // Puts the network message in the error banner; it then clears after five seconds
                // like any other error.
                ShowError(AppResources.NetworkErrorMessage);
            }
            IsDataError = false;
            isClicked = false;
            SetBackgroundThemeImage();
        }

        /// <summary>
        /// Clears the existing collection in place, so the bound list sees a collection change on
        /// the same instance; it expects notificationDisplayModels to have been set already, which
        /// the constructor does not do.
        /// </summary>
        private void DeleteAllNotificationCommandAsync(object obj)
        {
            notificationDisplayModels.Clear();
        }

        /// <summary>
        /// Always fetches afresh: the shared list is reset, the token is validated first, and then
        /// each returned feature name removes its matching menu entry. Being async void, callers
        /// cannot await it, and any exception it throws is not returned to them.
        /// </summary>
        public async void AssignAppPermissions()
        {
            BasePageModel.disableFeaturesList = new List<string>();
            await RefreshToken();
            BasePageModel.disableFeaturesList = (await _baseManager.AppFeaturesDisable()).ToList();

            foreach (var item in BasePageModel.disableFeaturesList)
            {
                DisableFeatures(item);
            } 
        }

        /// <summary>
        /// Uses the shared list when it already holds names and only falls back to validating the
        /// token and fetching when the list is null or empty. An empty result from the manager
        /// therefore leads to a new fetch on the next call.
        /// </summary>
        public async void DisableHamburgerItems()
        {
            if (BasePageModel.disableFeaturesList != null && BasePageModel.disableFeaturesList.Count != 0)
            {
                foreach (var item in BasePageModel.disableFeaturesList)
                {
                    DisableFeatures(item);
                }
            }
            else
            {
                BasePageModel.disableFeaturesList = new List<string>();
                await RefreshToken();
                BasePageModel.disableFeaturesList = (await _baseManager.AppFeaturesDisable()).ToList();

                foreach (var item in BasePageModel.disableFeaturesList)
                {
                    DisableFeatures(item);
                }
            }
        }

        /// <summary>
        /// Each call removes at most one kind of entry and then assigns a fresh collection, so
        /// bindings see a single property change rather than one change per item. For example,
        /// "Calendar" drops the Calendar entry, "Notification" drops Send_Message, and an unknown
        /// or null name leaves the menu as it was.
        /// </summary>
        public void DisableFeatures(string feature)
        {
            List<NavigationItems> hamburgerItemsList = new List<NavigationItems>();
            // Trimming first lets names padded with spaces still match, for example " Calendar "
            // maps to Calendar. A null name passes through as null and falls to the default case.
            switch (EnumConverter(feature?.Trim()))
            {
                case FeaturesEnum.Home:
                    hamburgerItemsList = hamburgerItems.Where(x => x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Home).Select(x => x).ToList();
                    break;
                case FeaturesEnum.Availability:
                    hamburgerItemsList = hamburgerItems.Where(x => x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Availability).Select(x => x).ToList();
                    break;
                case FeaturesEnum.Calendar:
                    hamburgerItemsList = hamburgerItems.Where(x => x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Calendar).Select(x => x).ToList();
                    break;
                case FeaturesEnum.Notification:
                    hamburgerItemsList = hamburgerItems.Where(x => x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Send_Message).Select(x => x).ToList();
                    break;
                default:
                    hamburgerItemsList = hamburgerItems.ToList();
                    break;
            }
            hamburgerItems = new ObservableCollection<NavigationItems>(hamburgerItemsList);
        }

        /// <summary>
        /// Derived from the menu: Send_Message and Logout are left out and a disabled Help entry is
        /// appended. With the five default menu entries this gives Availability, Calendar, My_Team
        /// and Help.
        /// </summary>
        void LoadHomeItems()
        {
            ObservableCollection<NavigationItems> homeItems = new ObservableCollection<NavigationItems>(hamburgerItems.Where(x => x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Send_Message && x.hamburgerSelectedItem != DashBoard.HamburgerSelectedItem.Logout).Select(x => x));
            homeItems.Add(new NavigationItems { PageName = AppResources.Help, PageDisabled = true, hamburgerSelectedItem = DashBoard.HamburgerSelectedItem.Help });

            HomeItems = homeItems;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "calendar" is not recognised and maps to
        /// AllFeaturesAccessable, which DisableFeatures treats as nothing to remove.
        /// </summary>
        private FeaturesEnum EnumConverter(string feature)
        {
            switch (feature)
            {
                case "Home":
                    return FeaturesEnum.Home;
                case "Availability":
                    return FeaturesEnum.Availability;
                case "Calendar":
                    return FeaturesEnum.Calendar;
                case "Notification":
                    return FeaturesEnum.Notification;
                default:
                    return FeaturesEnum.AllFeaturesAccessable;
            }
        }

        /// <summary>
        /// Replaces the whole collection with a new one holding nine entries, each with the title
        /// "Abc", so any entries from before are dropped.
        /// </summary>
        private void OpenAndLoadNotificationCommandAsync(object obj)
        {
            notificationDisplayModels = new ObservableCollection<NotificationDisplayModel>();
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
            notificationDisplayModels.Add(new NotificationDisplayModel { Title = "Abc" });
        }

        /// <summary>
        /// Works on a copy so that each item can be collapsed, then wraps the same items in a new
        /// collection so the list control is handed a new instance and redraws. It calls ToList on
        /// notificationDisplayModels, so that collection must be set first.
        /// </summary>
        internal void CloseAllExpandedNotification()
        {
            var notificationDisplayModelsList = notificationDisplayModels.ToList();
            foreach (var item in notificationDisplayModelsList)
            {
                item.IsExpanded = false;
            }
            notificationDisplayModels = new ObservableCollection<NotificationDisplayModel>(notificationDisplayModelsList);
        }

        /// <summary>
        /// A reconnect passes an empty string, which clears the banner at once instead of waiting
        /// for the timer.
        /// </summary>
        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (!e.IsConnected)
            {
                ShowError(AppResources.NetworkErrorMessage);
            }
            else
            {
                ShowError(String.Empty);
            }
        }
        /// <summary>
        /// The display name is read from secure storage under the key "displayName"; the picture is
        /// set only when the file store returns a non-empty path, so with no saved picture
        /// UserImage keeps its previous value.
        /// </summary>
        private async void LoadUser()
        {
            UserName = await SecureStorage.GetAsync("displayName");
            string filePath = DependencyService.Get<IFileStore>().GetPicture();
            if (filePath != null && filePath.Length > 0)
            {
                UserImage = ImageSource.FromFile(filePath);
            }
        }

        /// <summary>
        /// Adds five entries in a fixed order; there is no Home entry, and the Help entry exists
        /// only in HomeItems.
        /// </summary>
        private void LoadHamburgerData()
        {
            hamburgerItems.Add(new NavigationItems { PageName = AppResources.Availability, hamburgerSelectedItem = HamburgerSelectedItem.Availability });
            hamburgerItems.Add(new NavigationItems { PageName = AppResources.Calendar, hamburgerSelectedItem = HamburgerSelectedItem.Calendar });
            hamburgerItems.Add(new NavigationItems { PageName = AppResources.My_Team, hamburgerSelectedItem = HamburgerSelectedItem.My_Team });
            hamburgerItems.Add(new NavigationItems { PageName = AppResources.Send_Message, hamburgerSelectedItem = HamburgerSelectedItem.Send_Message });
            hamburgerItems.Add(new NavigationItems { PageName = AppResources.Logout, hamburgerSelectedItem = HamburgerSelectedItem.Logout });
        }

        /// <summary>
        /// Only NavigationItems arguments lead anywhere; any other argument, and any item without a
        /// case here such as Help, only toggles the menu overlay. isClicked is reset at the end on
        /// every path, so the next tap is accepted once the awaited navigation has finished.
        /// </summary>
        private async void Navigate_CommandAsync(object obj)
        {
            if (isClicked)
                return;
            // Flips the overlay so the side menu closes as the chosen page opens.
            IsVisibleTapoutside = !IsVisibleTapoutside;
            var page = Application.Current.MainPage;
            if (obj is NavigationItems Navigate)
            {
                isClicked = true;
                switch (Navigate.hamburgerSelectedItem)
                {
                    case HamburgerSelectedItem.Home:
                        // After the push, MainPage is replaced by a new navigation container
                        // rooted at a freshly resolved Home page, which starts a new navigation
                        // stack from Home.
                        await CoreMethods.PushPageModel<HomePageModel>(true);
                        Page nextPage = FreshPageModelResolver.ResolvePageModel<HomePageModel>();
                        Application.Current.MainPage = new FreshNavigationContainer(nextPage);
                        break;
                    case HamburgerSelectedItem.Availability:
                        await this.CoreMethods.PushPageModel<MyAvailabilityPageModel>(typeof(MyAvailabilityPageModel), false, false);
                        break;
                    case HamburgerSelectedItem.Logout:
                        var answer = await Application.Current.MainPage.DisplayAlert(AppResources.Title_Alert, AppResources.Confirmation_Logout, AppResources.Yes, AppResources.No);
                        // Nothing is removed unless the user confirms and sign-out reports
                        // success. Only then are the cache and the stored picture deleted and the
                        // app sent to the login page.
                        if (answer)
                        {
                            if (await _authService.SignOutAsync())
                            {
                                await _cacheService.DeleteAllAsync();
                                DependencyService.Get<IFileStore>().DeletePicture();
                                NavigateToLoginPage();
                            }
                        }
                        break;
                    case HamburgerSelectedItem.My_Team:
                        await this.CoreMethods.PushPageModel<TeamsPageModel>(typeof(TeamsPageModel), false, false);
                        break;
                    case HamburgerSelectedItem.Send_Message:
                        await this.CoreMethods.PushPageModel<SendMessagePageModel>(typeof(SendMessagePageModel), false, false);
                        break;
                    case HamburgerSelectedItem.Calendar:
                        await this.CoreMethods.PushPageModel<CalendarPageModel>(typeof(CalendarPageModel), false, false);
                        break;
                }


            }
            isClicked = false;
        }

        /// <summary>
        /// MainPage is replaced by a new navigation container that starts at the login page; after
        /// that, PopToRoot is called on this page model's CoreMethods.
        /// </summary>
        public void NavigateToLoginPage()
        {
            Page nextPage = FreshPageModelResolver.ResolvePageModel<LoginPageModel>();
            Application.Current.MainPage = new FreshNavigationContainer(nextPage);
            CoreMethods.PopToRoot(true);            
        }

        /// <summary>
        /// When the refresh token is rejected this navigates to login but does not throw, so
        /// callers such as AssignAppPermissions go on to their next step after it returns.
        /// </summary>
        public async Task RefreshToken()
        {
            bool result = await _authService.ValidateRefreshToken();
            if (!result)
            {
                NavigateToLoginPage();
            }
        }

        private async void BackButtonCommandAsync(object obj)
        {
            // Pops the current page model without a modal pop and with animation.
            await CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Tapping outside and the burger button both flip the same flag, so either one closes an
        /// open menu or opens a closed one.
        /// </summary>
        private void Outside_TappedCommandAsync(object obj)
        {
            IsVisibleTapoutside = !IsVisibleTapoutside;

        }
        private void MenuCommandAsync(object obj)
        {
            IsVisibleTapoutside = !IsVisibleTapoutside;
        }

        private async void HomeButtonCommandAsync(object obj)
        {
            await CoreMethods.PopToRoot(true);
        }
        /// <summary>
        /// The flag is set before the message so that IsError is already true when the ErrorMessage
        /// setter starts the clear-down timer. An empty or null message hides the banner and stops
        /// the timer.
        /// </summary>
        protected void ShowError(string errorMessage)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                IsError = true;
                ErrorMessage = errorMessage;
            }
            else
            {
                IsError = false;
                ErrorMessage = string.Empty;
            }
        }
        /// <summary>
        /// Same pattern as ShowError but on the no-data pair of properties, with no timer involved.
        /// </summary>
        protected void ShowDataNotFoundError(string errorMessage)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                IsDataError = true;
                NoDataError = errorMessage;
            }
            else
            {
                IsDataError = false;
                NoDataError = string.Empty;
            }
        }

        /// <summary>
        /// Joins the background prefix constant, the current branding and ".jpg", then removes
        /// every space in the whole string. For example, a branding of "Blue Sky" gives the prefix
        /// followed by "BlueSky.jpg".
        /// </summary>
        void SetBackgroundThemeImage()
        {
            var branding = App.Branding;
            var filename = Constants.BackgroundImageSource + branding + ".jpg";
            filename = filename.Replace(" ", String.Empty);
            BackgroundViewSource = filename;
        }
    }
}
