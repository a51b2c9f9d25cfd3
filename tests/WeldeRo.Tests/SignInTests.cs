/*
 * Drives sign-in from LoginPage to HomePage and holds the helpers the other test classes use to
 * reach a Home tile. The tests cover the first and later app start, directory accounts answered
 * through run.PromptAnswer, and the test account's password path. They also cover failure messages
 * and a role whose permissions drop menu entries. Results are checked through SecureStorage keys
 * (EmployeeID, DepartmentKey, EmployeeEmailKey, displayName), run.Store and run.Dialogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using WeldeRo.Common.Utilities;
using WeldeRo.DashBoard;
using WeldeRo.DashBoard.Home;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Functions.Roster.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WeldeRo.Tests
{
    /// <summary>
    /// Jobs 1 to 4: the start, both ways of signing in, and Home with the role's permissions.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// The e-mail is submitted first. A password is entered only after the password field
        /// becomes visible, so directory accounts pass none and rely on PromptAnswer. The helper
        /// returns once Home is the current page.
        /// </summary>
        internal static HomePage SignIn(AppRun run, string email, string password = null)
        {
            var login = run.WaitForPage<LoginPage>();
            run.OnMain(() =>
            {
                login.Named<Entry>("EmailEntry").Text = email;
                login.Named<Button>("SignInButton").Click();
            });
            if (password != null)
            {
                run.WaitFor(() => login.Named<Entry>("PasswordEntry").IsVisible, "the password field");
                run.OnMain(() =>
                {
                    login.Named<Entry>("PasswordEntry").Text = password;
                    login.Named<Button>("SignInButton").Click();
                });
            }
            return run.WaitForPage<HomePage>();
        }

        internal static HomePage SignInAsTestUser(AppRun run) => SignIn(run, Constants.TestMailId, Constants.TestPassword);

        /// <summary>
        /// The tile index is the position in HomePageCard: 0 Availability, 1 Calendar, 2 My Team, 3
        /// Help, as the Home test asserts.
        /// </summary>
        internal static void TapTile(AppRun run, HomePage home, int tile)
        {
            run.OnMain(() => ((View)home.Named<FlexLayout>("HomePageCard").Children[tile]).Tap());
        }

        /// <summary>
        /// This signs in before tapping, so it expects the run to be on the login page.
        /// </summary>
        internal static TPage OpenTile<TPage>(AppRun run, int tile) where TPage : Page
        {
            TapTile(run, SignInAsTestUser(run), tile);
            return run.WaitForPage<TPage>();
        }

        /// <summary>
        /// Unlike SignIn, both clicks happen in one main-thread call with no wait for the password
        /// field. The check passes only when the message label shows, IsError is set and the login
        /// page is still current.
        /// </summary>
        static void SignInFails(AppRun run, string email, string password, string message)
        {
            var login = run.WaitForPage<LoginPage>();
            run.OnMain(() =>
            {
                login.Named<Entry>("EmailEntry").Text = email;
                login.Named<Button>("SignInButton").Click();
                if (password != null)
                {
                    login.Named<Entry>("PasswordEntry").Text = password;
                    login.Named<Button>("SignInButton").Click();
                }
            });
            run.WaitFor(() => login.LabelWithText(message) != null && ((LoginPageModel)login.BindingContext).IsError, message);
            Assert.IsType<LoginPage>(run.CurrentPage);
        }

        [Fact]
        public async Task FirstStartClearsTheDeviceAndOpensLoginALaterStartWithAnEmployeeOpensHome()
        {
            // The run is built but not started, so EmployeeID can be planted before the first
            // start, and that start must clear it.
            using var run = new AppRun();
            await SecureStorage.SetAsync("EmployeeID", "1");
            var login = run.Start().WaitForPage<LoginPage>();
            Assert.IsType<LoginPageModel>(run.OnMain(() => login.BindingContext));
            Assert.Null(await SecureStorage.GetAsync("EmployeeID"));

            // Only the employee is stored, no e-mail: Home's permissions must not crash the app.
            await SecureStorage.SetAsync("EmployeeID", "1");
            // Standard error is captured around the second start so that an unhandled exception
            // printed there fails the assertion below. The finally block restores it for other
            // tests.
            var console = Console.Error;
            var errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                run.Start().WaitForPage<HomePage>();
                // The empty main-thread call lets work already queued after Home appears run
                // before the output is read.
                run.OnMain(() => { });
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.DoesNotContain("Unhandled exception", errors.ToString());
        }

        [Fact]
        public async Task DirectoryAccountUnknownToTheBackendIsAddedAndOpensHome()
        {
            using var run = new AppRun().Start();
            run.PromptAnswer = args => "asha.patel@weldero.example";
            SignIn(run, "asha.patel@weldero.example");

            // The added employee carries the department and manager the directory gives for this
            // address, and the same values land in SecureStorage.
            var employee = run.Store.FindEmployee("asha.patel@weldero.example");
            Assert.Equal(("Front Desk", "Liam Brown"), (employee.Department, employee.ManegerName));
            Assert.Equal(employee.EmployeeID.ToString(), await SecureStorage.GetAsync("EmployeeID"));
            Assert.Equal("Front Desk", await SecureStorage.GetAsync("DepartmentKey"));
            Assert.Equal("asha.patel@weldero.example", await SecureStorage.GetAsync("EmployeeEmailKey"));
            Assert.Contains("Work account", run.Dialogs);
        }

        [Fact]
        public void DirectoryAccountWhoseLookupFailsIsToldWhyAndNotAddedAgain()
        {
            var posted = false;
            // The middleware records whether any POST was made and answers this lookup with 500.
            // posted staying false shows that a failed lookup does not lead to adding the account.
            using (var run = new AppRun(backend => backend.Use(async (context, next) =>
            {
                posted |= context.Request.Method == "POST";
                if (context.Request.Path.Value == "/api/Employee/liam.brown@weldero.example")
                {
                    context.Response.StatusCode = 500;
                    return;
                }
                await next();
            })).Start())
            {
                run.PromptAnswer = args => "liam.brown@weldero.example";
                SignInFails(run, "liam.brown@weldero.example", null, "Internal Server Error");
                Assert.False(posted);
            }

            using (var run = new AppRun().Start())
            {
                run.PromptAnswer = args => "liam.brown@weldero.example";
                // With the backend stopped, the same sign-in reports Service Unavailable instead.
                run.StopBackend();
                SignInFails(run, "liam.brown@weldero.example", null, "Service Unavailable");
            }
        }

        [Fact]
        public async Task DirectoryAccountKnownToTheBackendIsLookedUp()
        {
            using var run = new AppRun().Start();
            run.PromptAnswer = args => "liam.brown@weldero.example";
            // An unchanged employee count after sign-in shows a known account is only looked up,
            // and its existing id 2 is cached.
            var employees = run.Store.employees.Count;
            SignIn(run, "liam.brown@weldero.example");

            Assert.Equal(employees, run.Store.employees.Count);
            Assert.Equal("2", await SecureStorage.GetAsync("EmployeeID"));
        }

        [Fact]
        public async Task InvalidEmailShowsTheMessageAndAnAccountOutsideTheDirectoryStaysOnLogin()
        {
            using var run = new AppRun().Start();
            SignInFails(run, "not-an-email", null, "Please enter valid email and password");

            run.PromptAnswer = args => "stranger@elsewhere.example";
            run.OnMain(() =>
            {
                var login = (LoginPage)run.CurrentPage;
                login.Named<Entry>("EmailEntry").Text = "stranger@elsewhere.example";
                login.Named<Button>("SignInButton").Click();
            });
            // An address outside the directory still shows the work-account prompt, but sign-in
            // ends on the login page with no employee cached.
            run.WaitFor(() => run.Dialogs.Contains("Work account") && !((LoginPageModel)run.CurrentPage.BindingContext).IsSigningIn, "the sign-in prompt");
            Assert.IsType<LoginPage>(run.CurrentPage);
            Assert.Null(await SecureStorage.GetAsync("EmployeeID"));
        }

        [Fact]
        public async Task TestAccountSignsInWithThePasswordThatTheDeviceSettingGives()
        {
            using var run = new AppRun().Start();
            // The test password only works when this environment variable holds it: unset, the
            // right password is refused; set, sign-in succeeds.
            Environment.SetEnvironmentVariable("WELDERO_TEST_PASSWORD", null);
            SignInFails(run, Constants.TestMailId, AppRun.TestPassword, "Please enter valid email and password");

            Environment.SetEnvironmentVariable("WELDERO_TEST_PASSWORD", AppRun.TestPassword);
            SignInAsTestUser(run);

            Assert.Equal(Constants.TestUserName, await SecureStorage.GetAsync("displayName"));
            Assert.Equal("1", await SecureStorage.GetAsync("EmployeeID"));
        }

        [Fact]
        public void TestAccountWithAWrongPasswordOrUnknownToTheBackendIsRefused()
        {
            using var run = new AppRun().Start();
            SignInFails(run, Constants.TestMailId, "wrong", "Please enter valid email and password");
            // After a wrong password the password field is hidden again.
            Assert.False(run.OnMain(() => run.CurrentPage.Named<Entry>("PasswordEntry").IsVisible));

            // A backend employee with no department gets the try-again message.
            run.Store.FindEmployee(Constants.TestMailId).Department = null;
            SignInFails(run, Constants.TestMailId, Constants.TestPassword, "Plases Try Again After Some Time");

            // Once the employee is gone from the store, the message starts with the e-mail address
            // itself.
            run.Store.employees.RemoveAll(e => e.Email == Constants.TestMailId);
            SignInFails(run, Constants.TestMailId, Constants.TestPassword, Constants.TestMailId + "This Email Id Is Is Not Registred With ZALSALIO");
        }

        [Fact]
        public void HomeShowsTheTilesAndATileOpensItsPage()
        {
            using var run = new AppRun().Start();
            var home = SignInAsTestUser(run);

            var tiles = run.OnMain(() => home.Named<FlexLayout>("HomePageCard").Children.Select(t => (NavigationItems)t.BindingContext).ToList());
            Assert.Equal(new[] { "Availability", "Calendar", "My Team", "Help" }, tiles.Select(t => t.PageName));
            // Help is the only disabled tile for the test account.
            Assert.Equal(new[] { false, false, false, true }, tiles.Select(t => t.PageDisabled));

            TapTile(run, home, 0);
            run.WaitForPage<MyAvailabilityPage>();
        }

        [Fact]
        public void RoleWithoutNotificationLosesTheMessageEntry()
        {
            using var run = new AppRun().Start();
            run.PromptAnswer = args => "noah.wilson@weldero.example";
            var home = SignIn(run, "noah.wilson@weldero.example");
            var model = (HomePageModel)home.BindingContext;
            // This role ends with four menu entries, and Send_Message must not be one of them on
            // the team page either.
            run.WaitFor(() => model.hamburgerItems.Count == 4, "the permissions");

            TapTile(run, home, 2);
            var teams = run.WaitForPage<TeamsPage>();
            run.WaitFor(() => ((TeamsPageModel)teams.BindingContext).hamburgerItems.Count == 4, "the menu");
            Assert.DoesNotContain(((TeamsPageModel)teams.BindingContext).hamburgerItems, i => i.hamburgerSelectedItem == HamburgerSelectedItem.Send_Message);
        }
    }
}
