/*
 * Starts the app: registers services, managers and repositories in the FreshTinyIoC container,
 * loads the XAML and sets the main theme color, then on start picks the first page from a stored
 * employee ID. Page models resolved later take their dependencies from the container that Setup
 * fills. OnStart clears secure storage on the first run before navigation reads it, so the home
 * page only opens for an ID saved after that.
 */
using FreshMvvm;
using WeldeRo.DashBoard.Home;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Services.Services;
using WeldeRo.Services.Services.Utility;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WeldeRo
{
    public partial class App : global::Xamarin.Forms.Application
    {
        /// <summary>
        /// Static, so the branding choice can be read anywhere in the app.
        /// </summary>
        public static string Branding { get; set; }

        public App()
        {
            Setup(FreshTinyIoC.FreshTinyIoCContainer.Current);
            InitializeComponent();

            // Runs after InitializeComponent so the application resource dictionary it reads from
            // is already loaded.
            SetupBranding();
        }

        private void SetupBranding()
        {
            Branding = string.Empty;

            // Copies an existing color resource into MainThemeColor, so views that use that key
            // get the chosen color.
            if(Branding == "_Red")
            {
                App.Current.Resources["MainThemeColor"] = App.Current.Resources["DarkRed"];
            }
            else
            {
                App.Current.Resources["MainThemeColor"] = App.Current.Resources["PrimaryColor"];
            }
        }

        private void Setup(FreshTinyIoC.FreshTinyIoCContainer current)
        {
            // Maps each interface to its implementation so FreshMvvm can build page models with
            // these dependencies.
            current.Register<ICacheService, CacheService>();
            current.Register<IRestService, RestService>();
            current.Register<ISimpleGraphService, Common.SimpleGraphService>();
            current.Register<IAuthService, Common.AuthService>();
            current.Register<Managers.ILoginManager, Managers.LoginManager>();
            current.Register<Managers.Interfaces.IAvailabilityManager, Managers.AvailabilityManager>();
            current.Register<Managers.Interfaces.IMyTeamManager, Managers.MyTeamManager>();
            current.Register<Managers.Interfaces.ICalendarManager, Managers.CalendarManager>();
            current.Register<Managers.Interfaces.ISupportManager, Managers.SupportManager>();
            current.Register<Managers.Interfaces.ISendMessageManager, Managers.Interfaces.SendMessageManager>();
            current.Register<Managers.Interfaces.IBaseManager, Managers.BaseManager>();

            current.Register<RemoteRepository.Common.Interface.ICommonRepository, RemoteRepository.Common.CommonRepository>();
            current.Register<RemoteRepository.Roster.Interface.IRosterRepository, RemoteRepository.Roster.RosterRepository>();
            current.Register<RemoteRepository.Interface.IAppAccessRepository, RemoteRepository.AppAccessRepository>();
        }

        private async void navigation()
        {
            var id = await SecureStorage.GetAsync("EmployeeID");

            FreshMvvm.FreshNavigationContainer navigationPage;

            // A missing ID or an ID of 0 means signed out; a stored value must parse as an
            // integer.
            if (id != null && int.Parse(id) != 0)
            {
                navigationPage = new FreshMvvm.FreshNavigationContainer(FreshMvvm.FreshPageModelResolver.ResolvePageModel<HomePageModel>());
            }
            else
            {
                // Redirect to login page.
                navigationPage = new FreshMvvm.FreshNavigationContainer(FreshMvvm.FreshPageModelResolver.ResolvePageModel<LoginPageModel>());
            }

            MainPage = navigationPage;
        }


        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start("android={android-app-secret};" +
                   "ios={ios-app-secret};",
                    typeof(Crashes));

            // Only the first run wipes secure storage, so a leftover EmployeeID cannot skip the
            // login page.
            if (Settings.AppFirstRun == 0)
            {
                Settings.AppFirstRun = 1;
                SecureStorage.RemoveAll();
            }

            // Not awaited: MainPage is set once the secure-storage read completes.
            navigation();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
