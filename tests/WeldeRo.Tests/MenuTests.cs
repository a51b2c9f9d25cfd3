using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using WeldeRo.Common.Utilities;
using WeldeRo.DashBoard;
using WeldeRo.DashBoard.Home;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Functions.Roster.Pages;
using WeldeRo.Templates;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WeldeRo.Tests
{
    /// <summary>
    /// Jobs 5 and 10 to 13: the menu, Support, the notifications panel, Logout and offline.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Taps the label with the entry's text without opening the menu first; Single throws
        /// unless the page holds exactly one HamBurgerMenuView with exactly one such label, so a
        /// renamed or duplicated entry fails here.
        /// </summary>
        static void OpenMenuEntry(AppRun run, Page page, string entry)
        {
            run.OnMain(() => page.Descendants().OfType<HamBurgerMenuView>().Single().Descendants().OfType<Label>().Single(l => l.Text == entry).Tap());
        }

        [Fact]
        public void BurgerOpensTheMenuAnEntryOpensItsPageAndBackAndHomeReturn()
        {
            using var run = new AppRun().Start();
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            var template = run.OnMain(() => page.Descendants().OfType<HamburgerTemplate>().Single());
            var menu = run.OnMain(() => page.Descendants().OfType<HamBurgerMenuView>().Single());

            var burger = run.OnMain(() => template.Descendants().OfType<ImageButton>().Single(b => ((FileImageSource)b.Source).File == "Menu_white.png"));
            var hamburger = run.OnMain(() => template.Named<Grid>("hamburger"));
            run.OnMain(() => burger.Click());
            // The click shows the grid at once, so this is asserted without waiting, while the
            // user's name may appear later and is polled.
            Assert.True(run.OnMain(() => hamburger.IsVisible));
            run.WaitFor(() => menu.Descendants().OfType<Label>().Any(l => l.Text == Constants.TestUserName), "the user's name");
            Assert.Equal(new[] { "Availability", "Calendar", "My Team", "Message", "Logout" },
                run.OnMain(() => menu.Named<StackLayout>("MenuItems").Children.Select(l => ((Label)l).Text)));

            // A second tap outside, on the closing menu, leaves it closed: the burger opens it again.
            var outside = run.OnMain(() => hamburger.Descendants().OfType<FlexLayout>().Single(f => f.GestureRecognizers.Count > 0));
            run.OnMain(() => outside.Tap());
            run.OnMain(() => outside.Tap());
            run.OnMain(() => burger.Click());
            run.WaitFor(() => !Sliding(template) && hamburger.Opacity == 1 && hamburger.TranslationX == 0, "the menu to open");

            OpenMenuEntry(run, page, "My Team");
            var teams = run.WaitForPage<TeamsPage>();
            // Back returns to the page the menu was opened from; Home, below, goes to HomePage
            // instead.
            run.OnMain(() => teams.Named<ImageButton>("BackButton").Click());
            run.WaitForPage<MyAvailabilityPage>();

            OpenMenuEntry(run, page, "My Team");
            teams = run.WaitForPage<TeamsPage>();
            run.OnMain(() => teams.Named<ImageButton>("HomeButton").Click());
            run.WaitForPage<HomePage>();
        }

        [Fact]
        public void SupportCallsAndMailsTheSupportDesk()
        {
            using var run = new AppRun().Start();
            var home = SignInTests.SignInAsTestUser(run);
            // Support is reached by pushing its page model through the home page model's
            // CoreMethods, not from a tile.
            run.OnMain(() => ((HomePageModel)home.BindingContext).CoreMethods.PushPageModel<SupportPageModel>());
            var page = run.WaitForPage<SupportPage>();
            var tiles = run.OnMain(() => page.Named<StackLayout>("Tile").Children.ToArray());

            run.OnMain(() => tiles[0].Tap());
            run.WaitFor(() => PhoneDialer.LastNumber == Constants.ContactPhoneNo, "the dialer");
            run.OnMain(() => tiles[1].Tap());
            run.WaitFor(() => Email.LastMessage?.Subject == Constants.ContactSubjectSupport, "the mail composer");
            Assert.Equal(new[] { Constants.ContactMailid }, Email.LastMessage.To);
        }

        [Fact]
        public void BellOpensAndLoadsTheNotificationsATapExpandsAndMarksReadAndClearAllEmptiesThem()
        {
            using var run = new AppRun().Start();
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            var model = (BasePageModel)page.BindingContext;
            var template = run.OnMain(() => page.Descendants().OfType<HamburgerTemplate>().Single());

            run.OnMain(() => page.Named<ImageButton>("NotificationButton").Click());
            // The cards are the NotificationView's frames with a gesture recognizer, one per entry
            // of the page model's notificationDisplayModels.
            Assert.True(run.OnMain(() => template.Named<Grid>("NotificationPannel").IsVisible));
            var cards = run.OnMain(() => page.Descendants().OfType<NotificationView>().Single().Descendants().OfType<Frame>().Where(f => f.GestureRecognizers.Count > 0).ToArray());
            Assert.Equal(model.notificationDisplayModels.Count, cards.Length);
            Assert.NotEmpty(cards);

            // The card's view model is kept so its flags can be polled: the first tap expands it
            // and marks it read, the second collapses it.
            var card = (NotificationDisplayModel)cards[0].BindingContext;
            run.OnMain(() => cards[0].Tap());
            run.WaitFor(() => card.IsRead && card.IsExpanded, "the card to expand");
            run.OnMain(() => cards[0].Tap());
            run.WaitFor(() => !card.IsExpanded, "the card to collapse");

            var panel = run.OnMain(() => template.Named<Grid>("NotificationPannel"));
            var close = run.OnMain(() => panel.Children.OfType<Grid>().First(g => g.GestureRecognizers.Count > 0));
            // Clear All and the close tap run in one main-thread call, so the panel closes while
            // Clear All's wait is pending; the list must already be empty when the call returns.
            run.OnMain(() =>
            {
                template.Descendants().OfType<Button>().Single(b => b.Text == "Clear All").Click();
                close.Tap();
            });
            Assert.Empty(model.notificationDisplayModels);

            // The panel closed during Clear All's wait stays closed: the bell opens it again.
            Thread.Sleep(800);
            run.OnMain(() => page.Named<ImageButton>("NotificationButton").Click());
            run.WaitFor(() => !Sliding(template) && panel.Opacity == 0.99 && panel.TranslationY == 0, "the panel to open");

            // A second close tap, on the closed panel, leaves it closed.
            run.OnMain(() => close.Tap());
            run.OnMain(() => close.Tap());
            run.OnMain(() => page.Named<ImageButton>("NotificationButton").Click());
            run.WaitFor(() => !Sliding(template) && panel.Opacity == 0.99 && panel.TranslationY == 0, "the panel to open again");

            // Opening the menu as the panel closes lets the panel's slide finish.
            run.OnMain(() =>
            {
                close.Tap();
                template.Descendants().OfType<ImageButton>().Single(b => ((FileImageSource)b.Source).File == "Menu_white.png").Click();
            });
            run.WaitFor(() => !Sliding(template), "the slides");
            // Opacity 0 is the closed panel's end value, so a closing slide cut short by the
            // menu's would leave it above 0.
            Assert.Equal(0, run.OnMain(() => panel.Opacity));
        }

        /// <summary>
        /// Both handles are looked up on the template; the waits pair this with end values of
        /// opacity and translation so they don't pass on a frame reached mid-slide.
        /// </summary>
        static bool Sliding(VisualElement template) => template.AnimationIsRunning("Slide") || template.AnimationIsRunning("NotificationSlide");

        [Fact]
        public void APageLeftWithBackIsLetGo()
        {
            using var run = new AppRun().Start();
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            var teams = OpenTeamsAndGoBack(run, page);
            // The second collection reclaims objects that became unreachable only after their
            // finalizers ran in WaitForPendingFinalizers.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(teams.IsAlive);
        }

        /// <summary>
        /// NoInlining keeps the locals that hold the page and its model strongly in this method's
        /// own frame, so none is still live in the caller when it collects; only a weak reference
        /// to the model comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WeakReference OpenTeamsAndGoBack(AppRun run, Page page)
        {
            OpenMenuEntry(run, page, "My Team");
            var teams = run.WaitForPage<TeamsPage>();
            var model = (TeamsPageModel)teams.BindingContext;
            run.WaitFor(() => model.IsDataError, "the team");
            run.OnMain(() => teams.Named<ImageButton>("BackButton").Click());
            run.WaitForPage<MyAvailabilityPage>();
            return new WeakReference(model);
        }

        [Fact]
        public async Task LogoutAsksAndYesSignsOutAndOpensLogin()
        {
            using var run = new AppRun().Start();
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            OpenMenuEntry(run, page, "Logout");
            run.WaitFor(() => run.Dialogs.Contains("Are you sure you want to Logout?"), "the question");
            // The default AlertAnswer says no, so the page stays and the employee id remains in
            // secure storage.
            Assert.IsType<MyAvailabilityPage>(run.CurrentPage);
            // The test reads the app's own secure storage, since AppRun points WELDERO_DEVICE_DIR
            // at its DeviceDir, which FileSystem.AppDataDirectory and so SecureStorage use.
            Assert.NotNull(await SecureStorage.GetAsync("EmployeeID"));

            // A file in a temp folder of the app data gives Logout something to delete.
            Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, "temp"));
            File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, "temp", "profile.png"), "picture");
            run.AlertAnswer = args => true;
            OpenMenuEntry(run, page, "Logout");
            run.WaitForPage<LoginPage>();
            Assert.Null(await SecureStorage.GetAsync("EmployeeID"));
            Assert.Null(await SecureStorage.GetAsync("AccessToken"));
            Assert.False(Directory.Exists(Path.Combine(FileSystem.AppDataDirectory, "temp")));
        }

        [Fact]
        public void OfflineShowsTheBannerACommandOpensTheErrorPageAndRetryReturnsOnceConnected()
        {
            using var run = new AppRun().Start();
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            var model = (BasePageModel)page.BindingContext;
            try
            {
                run.OnMain(() => CrossConnectivity.Current.SetConnected(false));
                // SetConnected raises ConnectivityChanged synchronously, so the banner is looked
                // for without waiting; the text must match the app's exactly.
                Assert.NotNull(run.OnMain(() => page.LabelWithText("Plases check your network connection and try again")));
                // While still offline, the banner is expected to clear itself.
                run.WaitFor(() => !model.IsError && string.IsNullOrEmpty(model.ErrorMessage), "the banner to clear itself");

                // Tapping the page's only Image with a gesture recognizer runs a command, which
                // offline opens ErrorPage.
                run.OnMain(() => page.Descendants().OfType<Image>().Single(i => i.GestureRecognizers.Count > 0).Tap());
                var error = run.WaitForPage<ErrorPage>();
                run.OnMain(() => error.Named<Button>("RetryButton").Click());
                run.WaitFor(() => run.CurrentPage is ErrorPage, "Retry to stay offline");

                run.OnMain(() => CrossConnectivity.Current.SetConnected(true));
                run.OnMain(() => error.Named<Button>("RetryButton").Click());
                run.WaitForPage<MyAvailabilityPage>();
            }
            finally
            {
                // CrossConnectivity.Current is shared by every later test in the process, so it is
                // set back to connected even when an assertion fails.
                run.OnMain(() => CrossConnectivity.Current.SetConnected(true));
            }
        }
    }
}
