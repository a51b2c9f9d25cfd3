/*
 * Tests My Team and Send Message after signing in as the test account. Team reads member names
 * from the one FlexLayout styled as the team tile. Message tests open Send Message from the
 * availability page and pick recipients through AddContacts, which answers the action sheet via
 * run.ActionSheetAnswer and selects rows in the popup list. Each send is then checked in
 * run.Store.Notifications by its tags and content.
 */
using System;
using System.Linq;
using RosterApi;
using WeldeRo.DataModels;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Functions.Roster.Pages;
using Xamarin.Forms;
using Xunit;

namespace WeldeRo.Tests
{
    /// <summary>
    /// Jobs 8 and 9: My Team and Send Message, signed in as the test account.
    /// </summary>
    public class TeamAndMessageTests
    {
        static string[] Team(AppRun run, TeamsPage page)
        {
            // The first Label in each child holds the member's name; Single fails unless exactly
            // one layout has this style class.
            return run.OnMain(() => page.Descendants().OfType<FlexLayout>().Single(f => f.StyleClass?.Contains("child-Tile-Teams") == true)
                .Children.Select(c => c.Descendants().OfType<Label>().First().Text).ToArray());
        }

        [Fact]
        public void MyTeamListsTheDepartmentsRostersForTheDayAndReloadsOnAnotherChoice()
        {
            using var run = new AppRun().Start();
            // The pairs are employee id and day offset: employees 2 and 3 today, employee 2
            // tomorrow. The Front Desk shows one name today, Kitchen shows one, and Kitchen
            // tomorrow shows none.
            foreach (var (employee, day) in new[] { (2, 0), (3, 0), (2, 1) })
            {
                run.Store.AddRosters(new RosterRequest { employeeId = employee, dates = new() { DateTime.Today.AddDays(day).ToString("yyyy-MM-dd") } });
            }
            var page = SignInTests.OpenTile<TeamsPage>(run, 2);
            var model = (TeamsPageModel)page.BindingContext;

            run.WaitFor(() => Team(run, page).SequenceEqual(new[] { "Liam Brown" }), "today's Front Desk roster");
            Assert.Equal(new[] { "Front Desk", "Kitchen", "Operations" }, model.Departments);
            // The page starts on the signed-in account's department and today's date.
            Assert.Equal(("Front Desk", DateTime.Today), (model.SelectedDepartment, model.SelectedDate));

            run.OnMain(() => page.Named<Picker>("DepartmentPicker").SelectedItem = "Kitchen");
            run.WaitFor(() => Team(run, page).SequenceEqual(new[] { "Noah Wilson" }), "today's Kitchen roster");

            run.OnMain(() => page.Named<DatePicker>("DateSelection").Date = DateTime.Today.AddDays(1));
            run.WaitFor(() => Team(run, page).Length == 0 && page.LabelWithText("Your Team Vacancy Is Currently Empty at this time") != null, "the empty message");
        }

        static SendMessagePage OpenSendMessage(AppRun run)
        {
            var availability = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            // The Message label on the availability page opens Send Message, which is ready once
            // EmployeeList is loaded.
            run.OnMain(() => availability.Descendants().OfType<Label>().Single(l => l.Text == "Message").Tap());
            var page = run.WaitForPage<SendMessagePage>();
            run.WaitFor(() => ((SendMessagePageModel)page.BindingContext).sendMessageDataModel.EmployeeList != null, "the employees");
            return page;
        }

        static string[] AddContacts(AppRun run, SendMessagePage page, string choice, params string[] names)
        {
            string[] offered = null;
            // The callback records the sheet's buttons before returning the choice, so the caller
            // can check what was offered.
            run.ActionSheetAnswer = args =>
            {
                offered = args.Buttons.ToArray();
                return choice;
            };
            run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Add Contact").Click());
            var list = run.OnMain(() => page.Descendants().OfType<ListView>().Single());
            // "All" shows no popup, so the wait ends at once for that choice.
            run.WaitFor(() => ((SendMessagePageModel)page.BindingContext).IsPopupVisible || choice == "All", "the contacts");
            foreach (var name in names)
            {
                // Each SelectedItem assignment adds one row to SelectedItemList, in the order
                // given.
                run.OnMain(() => list.SelectedItem = ((System.Collections.Generic.IEnumerable<EmployeeDeparmentModel>)list.ItemsSource).Single(i => i.Name == name));
            }
            run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Done").Click());
            return offered;
        }

        static void Type(AppRun run, SendMessagePage page, string message)
        {
            run.OnMain(() => page.Descendants().OfType<Editor>().Single().Text = message);
        }

        static void Send(AppRun run, SendMessagePage page)
        {
            run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Send Message").Click());
        }

        [Fact]
        public void AddContactOffersAllEmployeeAndDepartmentAndSendPostsTheNotification()
        {
            using var run = new AppRun().Start();
            var page = OpenSendMessage(run);
            var model = (SendMessagePageModel)page.BindingContext;
            // The button is fetched once so its IsEnabled can be read before and after typing.
            var send = run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Send Message"));

            Assert.Equal(new[] { "All", "Employee", "Department" }, AddContacts(run, page, "Employee", "Test User", "Liam Brown"));
            Assert.Equal(new[] { "Test User", "Liam Brown" }, model.sendMessageDataModel.SelectedItemList.Select(i => i.Name));
            Assert.Equal("selected Employee:", model.SelectedContactText);
            // Recipients alone do not enable sending; a message is also needed.
            Assert.False(run.OnMain(() => send.IsEnabled));

            // Cancel on the sheet keeps the employees as the recipients.
            run.ActionSheetAnswer = args => args.Cancel;
            run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Add Contact").Click());
            // Two recorded dialogs means both sheets were shown.
            run.WaitFor(() => run.Dialogs.Count == 2, "the cancelled sheet");

            Type(run, page, "Swap my shift");
            Assert.True(run.OnMain(() => send.IsEnabled));
            Send(run, page);
            run.WaitFor(() => model.SelectedContactText == "Notification sent successfully", "the notification");
            var notification = run.Store.Notifications.Single();
            // Employee recipients are tagged with their e-mail addresses in pick order.
            Assert.Equal(new[] { "test.user@weldero.example", "liam.brown@weldero.example" }, notification.Tags);
            Assert.Equal("Swap my shift", notification.Content);

            run.AlertAnswer = args => true;
            AddContacts(run, page, "Department", "Front Desk", "Kitchen");
            // This removes the second picked department, Kitchen, before sending.
            run.OnMain(() => model.DeleteItemTappedCommand.Execute(model.sendMessageDataModel.SelectedItemList[1]));
            run.WaitFor(() => model.sendMessageDataModel.SelectedItemList.Count == 1, "the cross to remove Kitchen");
            Type(run, page, "Team lunch");
            Send(run, page);
            run.WaitFor(() => run.Store.Notifications.Count == 2, "the department notification");
            // A department tag replaces the space with an underscore: "Front Desk" becomes
            // "Front_Desk".
            Assert.Equal(new[] { "Front_Desk" }, run.Store.Notifications[1].Tags);

            AddContacts(run, page, "All");
            Type(run, page, "Office closed");
            Send(run, page);
            run.WaitFor(() => run.Store.Notifications.Count == 3, "the notification to all");
            // Choosing All sends the single tag "ALL".
            Assert.Equal(new[] { "ALL" }, run.Store.Notifications[2].Tags);
        }

        [Fact]
        public void EmployeeSearchFiltersThePickedDepartment()
        {
            using var run = new AppRun().Start();
            var page = OpenSendMessage(run);
            var model = (SendMessagePageModel)page.BindingContext;
            run.ActionSheetAnswer = args => "Employee";
            run.OnMain(() => page.Descendants().OfType<Button>().Single(b => b.Text == "Add Contact").Click());
            run.WaitFor(() => model.IsPopupVisible, "the contacts");

            run.OnMain(() => page.Named<Picker>("DepartmentPicker").SelectedItem = "Kitchen");
            // The assertions follow the property sets with no wait, so filtering happens as soon
            // as the picker or search text changes.
            Assert.Equal(new[] { "Noah Wilson" }, model.sendMessageDataModel.SearchResultList.Select(i => i.Name));
            run.OnMain(() => page.Named<Picker>("DepartmentPicker").SelectedItem = "Front Desk");
            // A lower-case fragment still matches within the picked department.
            run.OnMain(() => page.Named<SearchBar>("searchBar").Text = "liam");
            Assert.Equal(new[] { "Liam Brown" }, model.sendMessageDataModel.SearchResultList.Select(i => i.Name));
            run.OnMain(() => page.Named<SearchBar>("searchBar").Text = "zed");
            Assert.True(model.sendMessageDataModel.NoSearchItemsFound);
        }

        [Fact]
        public void SpecialCharactersAreStrippedWithAWarningAndAFailedSendSaysSo()
        {
            using var run = new AppRun().Start();
            var page = OpenSendMessage(run);
            var model = (SendMessagePageModel)page.BindingContext;
            AddContacts(run, page, "All");

            Type(run, page, "Meet @ 5 <today>!");
            // "@", "<" and ">" are removed while "!" is kept. The space after the removed "@"
            // stays, which leaves the double space.
            Assert.Equal("Meet  5 today!", model.Message);
            Assert.Equal(run.OnMain(() => (Color)Application.Current.Resources["Warning"]), model.EditorBoxColor);
            Assert.NotNull(run.OnMain(() => page.LabelWithText("Special characters are removed from the message.")));
            Type(run, page, "Meet at 5 today!");
            // Text without special characters returns the editor to white.
            Assert.Equal(Color.White, model.EditorBoxColor);

            // With the backend stopped, a send ends with the failure text instead of the success
            // text.
            run.StopBackend();
            Send(run, page);
            run.WaitFor(() => model.SelectedContactText == "Send Notification Failed", "the failure");
        }
    }
}
