/*
 * Exercises the availability list and the calendar end to end through AppRun. Each test seeds
 * rosters straight into run.Store, signs in and opens a Home tile through SignInTests.OpenTile,
 * drives controls inside run.OnMain, and polls with run.WaitFor until the page shows the change.
 * It then checks run.Store or run.Dialogs to confirm what reached the backend and which questions
 * were asked. AlertAnswer decides how each alert is answered, so it must be set before the action
 * that raises the alert. The test account is employee 1, so rosters for other ids show what the
 * list leaves out.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using RosterApi;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Functions.Roster.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WeldeRo.Tests
{
    /// <summary>
    /// Jobs 6 and 7: My Availability and the Calendar, signed in as the test account.
    /// </summary>
    public class RosterTests
    {
        /// <summary>
        /// Dates go out as yyyy-MM-dd strings with a cab always required. Assert.Null means the
        /// seed must come back with no result, so a refused seed fails here rather than as a later
        /// timeout.
        /// </summary>
        static void Roster(AppRun run, int employeeId, params DateTime[] dates)
        {
            Assert.Null(run.Store.AddRosters(new RosterRequest { employeeId = employeeId, cabrequired = true, dates = dates.Select(d => d.ToString("yyyy-MM-dd")).ToList() }));
        }

        /// <summary>
        /// The cast runs on the main thread and can give null before the page binds its list, which
        /// is why callers write ?.Count while waiting.
        /// </summary>
        static ObservableCollection<UIRosterDetail> Listed(AppRun run, MyAvailabilityPage page)
        {
            return run.OnMain(() => (ObservableCollection<UIRosterDetail>)page.Named<ListView>("list").ItemsSource);
        }

        static void Delete(AppRun run, MyAvailabilityPage page, int row)
        {
            run.OnMain(() =>
            {
                // The row's view is a SwipeView, and invoking its first right-hand item stands in
                // for a swipe and tap. The page then raises an alert that run.AlertAnswer answers.
                var cell = (ViewCell)((ITemplatedItemsView<Cell>)page.Named<ListView>("list")).TemplatedItems[row];
                ((SwipeItemView)((SwipeView)cell.View).RightItems[0]).OnInvoked();
            });
        }

        [Fact]
        public void AvailabilityListsUpcomingRostersAndDeletesOneOnYes()
        {
            using var run = new AppRun().Start();
            // Employee 1 gets one past day and two upcoming days given out of order, and employee
            // 2 gets tomorrow. The expected count of 2 means the past day and the other employee's
            // roster are dropped, and index 0 being today+1 shows the list is sorted by date.
            Roster(run, 1, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(2), DateTime.Today.AddDays(1));
            Roster(run, 2, DateTime.Today.AddDays(1));
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);

            run.WaitFor(() => Listed(run, page)?.Count == 2, "the upcoming rosters");
            var first = Listed(run, page)[0];
            // CabRequired reads "Yes" because the Roster helper always sends cabrequired = true.
            Assert.Equal((DateTime.Today.AddDays(1), "Yes", "Front Desk"), (first.Date, first.CabRequired, first.Department));

            run.AlertAnswer = args => true;
            Delete(run, page, 0);
            run.WaitFor(() => Listed(run, page).Count == 1, "the deleted roster to go");
            // Checking the store by RosterId proves the delete reached the backend, not just the
            // list.
            Assert.DoesNotContain(run.Store.Rosters, r => r.rosterid == first.RosterId);
            Assert.Contains("Are you sure you want to delete {0}?", run.Dialogs);
        }

        [Fact]
        public void DeclinedDeleteKeepsTheRosterAndAnEmptyListSaysSo()
        {
            using var run = new AppRun().Start();
            Roster(run, 1, DateTime.Today.AddDays(1));
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            run.WaitFor(() => Listed(run, page)?.Count == 1, "the roster");

            // No AlertAnswer is set yet, so the question is declined, and the roster stays in the
            // store.
            Delete(run, page, 0);
            run.WaitFor(() => run.Dialogs.Count == 1, "the question");
            Assert.Single(run.Store.Rosters);
            // A declined delete must not leave the row marked as selected.
            Assert.False(Listed(run, page)[0].IsItemSelected);

            run.AlertAnswer = args => true;
            Delete(run, page, 0);
            // Removing the last roster swaps the list for this message.
            run.WaitFor(() => page.LabelWithText("No available people are found") != null, "the empty message");
        }

        [Fact]
        public void PlusOpensTheCalendar()
        {
            using var run = new AppRun().Start();
            // Set before the tap because opening the calendar asks the vaccination question.
            run.AlertAnswer = args => true;
            var page = SignInTests.OpenTile<MyAvailabilityPage>(run, 0);
            // The plus is found as the only Image carrying a gesture recognizer; Single fails if
            // another tappable image is added.
            run.OnMain(() => page.Descendants().OfType<Image>().Single(i => i.GestureRecognizers.Count > 0).Tap());
            run.WaitForPage<CalendarPage>();
        }

        static CalendarPage OpenCalendar(AppRun run)
        {
            var page = SignInTests.OpenTile<CalendarPage>(run, 1);
            // IsPageLoading turning true is the signal these tests take as the calendar being
            // ready.
            run.WaitFor(() => ((CalendarPageModel)page.BindingContext).IsPageLoading, "the calendar");
            return page;
        }

        static DatesItem[] Days(AppRun run, CalendarPage page)
        {
            // Each card child is bound to a DatesItem; padding cells have an empty DateNum and
            // callers skip them.
            return run.OnMain(() => page.Named<FlexLayout>("DateCard").Children.Select(c => (DatesItem)c.BindingContext).ToArray());
        }

        static void TapDay(AppRun run, CalendarPage page, DatesItem day)
        {
            // The tap goes to the first Frame with a recognizer inside the cell bound to that day.
            run.OnMain(() => page.Named<FlexLayout>("DateCard").Children.Single(c => c.BindingContext == day)
                .Descendants().OfType<Frame>().First(f => f.GestureRecognizers.Count > 0).Tap());
        }

        static void NextMonth(AppRun run, CalendarPage page)
        {
            // The forward-month arrow is told apart from other images by its file name.
            run.OnMain(() => page.Descendants().OfType<Image>().Single(i => i.Source is FileImageSource f && f.File == "RightDisabled.png").Tap());
        }

        [Fact]
        public void CalendarSubmitsThePickedDaysWithTheirChoicesAndOpensAvailability()
        {
            using var run = new AppRun().Start();
            run.AlertAnswer = args => true;
            var nextMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
            // This takes the first weekday of next month. For example, if the 1st is a Saturday,
            // the 1st and 2nd are skipped and the 3rd is rostered.
            var rostered = Enumerable.Range(0, 7).Select(i => nextMonth.AddDays(i)).First(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            Roster(run, 1, rostered);
            var page = OpenCalendar(run);

            var today = Days(run, page).Single(d => d.DateNum == DateTime.Today.Day.ToString());
            // Every earlier day of this month must be both past and disabled.
            Assert.True(Days(run, page).Where(d => d.DateNum != "" && int.Parse(d.DateNum) < DateTime.Today.Day).All(d => d.IsPast && d.IsDateDisabled));
            // Today is disabled exactly when it falls on a weekend.
            Assert.Equal(today.DateType == DateTypeEnum.Weekend, today.IsDateDisabled);

            NextMonth(run, page);
            // The month switch is done once every non-blank cell is flagged as next month.
            run.WaitFor(() => Days(run, page).All(d => d.DateNum == "" || d.IsNextMonthDate), "the next month");
            var days = Days(run, page);
            Assert.True(days.Single(d => d.DateNum == rostered.Day.ToString()).IsRosteredDate);
            Assert.All(days.Where(d => d.DateType == DateTypeEnum.Weekend), d => Assert.True(d.IsDateDisabled));
            // The picks are the first two enabled days in calendar order, and the submission order
            // is compared against them below.
            var picked = days.Where(d => d.DateNum != "" && !d.IsDateDisabled).Take(2).ToArray();
            foreach (var day in picked)
            {
                TapDay(run, page, day);
            }
            run.OnMain(() =>
            {
                // Switches come in page order, and turning on the first two leads the store, per
                // the assertion below, to hold Yes for breakfast, cab and lunch.
                var switches = page.Descendants().OfType<Switch>().ToArray();
                switches[0].IsToggled = true;
                switches[1].IsToggled = true;
                page.Named<Picker>("picker").SelectedItem = "Veg";
                // Index 1 of the shift picker is stored as shift "E".
                page.Named<Picker>("shiftpicker").SelectedIndex = 1;
                page.Named<Button>("btnSave").Click();
            });

            // A successful save moves to the availability page, which then lists the seeded day
            // plus the two picks.
            var availability = run.WaitForPage<MyAvailabilityPage>();
            run.WaitFor(() => Listed(run, availability)?.Count == 3, "the new days");
            // Every roster except the seeded day is new, and its dates must match the picked
            // FullDateNum values in order.
            var added = run.Store.Rosters.Where(r => r.date != rostered).ToArray();
            Assert.Equal(picked.Select(d => d.FullDateNum), added.Select(r => r.date.ToString("yyyy-MM-dd")));
            Assert.All(added, r => Assert.Equal(("Yes", "Yes", "Yes", "Veg", "E"), (r.breakfast, r.cabrequired, r.lunch, r.lunchPreference, r.shift)));
        }

        [Fact]
        public void RefusedSubmissionShowsTheBackendsMessageAndStays()
        {
            using var run = new AppRun().Start();
            run.AlertAnswer = args => true;
            var page = OpenCalendar(run);
            NextMonth(run, page);
            run.WaitFor(() => Days(run, page).All(d => d.DateNum == "" || d.IsNextMonthDate), "the next month");
            var day = Days(run, page).First(d => d.DateNum != "" && !d.IsDateDisabled);
            TapDay(run, page, day);
            // The roster is seeded after the day was picked, so the calendar still allows it but
            // the backend refuses it on save.
            Roster(run, 1, DateTime.Parse(day.FullDateNum));

            run.OnMain(() => page.Named<Button>("btnSave").Click());
            // The refusal quotes the date as dd/MM/yyyy, and the label must show that text while
            // the calendar stays open.
            var message = "You are already rostered on " + DateTime.Parse(day.FullDateNum).ToString("dd/MM/yyyy");
            run.WaitFor(() => page.LabelWithText(message) != null, message);
            Assert.IsType<CalendarPage>(run.CurrentPage);
        }

        [Fact]
        public void CalendarOpensWhenNoEmployeeIdIsCached()
        {
            using var run = new AppRun().Start();
            run.AlertAnswer = args => true;
            var home = SignInTests.SignInAsTestUser(run);
            // EmployeeID is removed after sign-in, so the calendar has to load without the cached
            // id.
            SecureStorage.Remove("EmployeeID");
            SignInTests.TapTile(run, home, 1);
            var page = run.WaitForPage<CalendarPage>();
            run.WaitFor(() => ((CalendarPageModel)page.BindingContext).IsPageLoading, "the calendar");
        }

        [Fact]
        public void VaccinationQuestionIsAskedUntilAnsweredYesAndNoGoesBack()
        {
            using var run = new AppRun().Start();
            var home = SignInTests.SignInAsTestUser(run);
            // With no AlertAnswer set, the vaccination question is declined, and the app stays on
            // Home after one dialog.
            SignInTests.TapTile(run, home, 1);
            run.WaitFor(() => run.Dialogs.Count == 1 && run.CurrentPage is WeldeRo.DashBoard.Home.HomePage, "No to go back");

            run.AlertAnswer = args => true;
            SignInTests.TapTile(run, home, 1);
            var page = run.WaitForPage<CalendarPage>();
            run.WaitFor(() => ((CalendarPageModel)page.BindingContext).IsPageLoading, "the calendar");
            // The back button must return to Home.
            run.OnMain(() => page.Named<ImageButton>("BackButton").Click());
            run.WaitForPage<WeldeRo.DashBoard.Home.HomePage>();

            SignInTests.TapTile(run, home, 1);
            page = run.WaitForPage<CalendarPage>();
            run.WaitFor(() => ((CalendarPageModel)page.BindingContext).IsPageLoading, "the calendar");
            // Only two questions are recorded for three openings: after a yes the third opening
            // asks nothing.
            Assert.Equal(new[] { "Are you done with both your vaccines?", "Are you done with both your vaccines?" }, run.Dialogs);
        }
    }
}
