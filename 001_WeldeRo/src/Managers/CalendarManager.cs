/*
 * Serves the calendar screens: it marks already-rostered days on calendar items, submits selected
 * days as a plain roster or as a full employee request, and fetches shift timings. Each roster
 * method reads the employee ID cached under "EmployeeID" and makes no remote call when it is
 * missing. int.Parse on that ID is not guarded here, so a non-numeric value throws to the caller.
 * ConvertDateFormat fills an EmployeeClass, which SubmitRoasterDetails then stamps with the ID and
 * posts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Managers.Interfaces;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.RemoteRepository.Roster.Interface;
using WeldeRo.Resources;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;

namespace WeldeRo.Managers
{
    public class CalendarManager : ICalendarManager
    {
        private ICacheService _cacheService;

        private IRosterRepository _rosterRepository { get; set; }
        private ICommonRepository _commonRepository { get; set; }

        public CalendarManager(IRosterRepository rosterRepository, ICommonRepository commonRepository, ICacheService cacheService)
        {
            _commonRepository = commonRepository;
            _cacheService = cacheService;
            _rosterRepository = rosterRepository;
        }

        /// <summary>
        /// Changes the passed items in place and returns the same list. An item matches a roster
        /// when its FullDateNum equals the roster date written as four-digit year, two-digit month
        /// and two-digit day joined by hyphens. A matching item is both disabled and flagged as
        /// rostered.
        /// </summary>
        public async Task<List<DatesItem>> GetRoasterDatesForCalendar(List<DatesItem> datesItems)
        {
            var empID = await _cacheService.GetCachedStringAsync("EmployeeID");
            // With no ID cached the calendar shows no rostered dates.
            if (!string.IsNullOrEmpty(empID))
            {
                var employeeRosters = await _rosterRepository.GetRosterData(int.Parse(empID));

                if (employeeRosters != null)
                {
                    foreach (var rosterDate in employeeRosters)
                    {
                        foreach (var dateItem in datesItems)
                        {
                            if (dateItem.FullDateNum == rosterDate.Date.ToString("yyyy-MM-dd"))
                            {
                                dateItem.IsDateDisabled = true;
                                dateItem.IsRosteredDate = true;
                            }
                        }
                    }

                    return datesItems;
                }
            }

            return datesItems;
        }

        /// <summary>
        /// Sends only the items with IsRosterDateSelected set, as their FullDateNum strings in list
        /// order, with one cab flag for all of them; an empty selection is still posted. Returns
        /// false without a request when no ID is cached.
        /// </summary>
        public async Task<bool> SubmitRoasterDates(List<DatesItem> datesItems, bool iscabRequired)
        {
            string empID = string.Empty;
            empID = await _cacheService.GetCachedStringAsync("EmployeeID");
            empID = empID != null ? empID : string.Empty;
            if (empID != string.Empty)
            {
                AddEmployeeRoster employeeRoster = new AddEmployeeRoster()
                {
                    employeeId = int.Parse(empID),
                    cabrequired = iscabRequired,
                    dates = datesItems.Where(s => s.IsRosterDateSelected).Select(s => s.FullDateNum).ToList()
                };

                var isRosterSubmitted = await _rosterRepository.AddRosterData(employeeRoster);

                return isRosterSubmitted;
            }

            return false;
        }

        /// <summary>
        /// Falls back to a new Shift when the call yields null or a result whose success flag is
        /// false. Exceptions thrown by the repository pass through.
        /// </summary>
        public async Task<Shift> GetListOfShiftTimes()
        {
            var result = await _commonRepository.GetShiftTimings();
            if (result != null && result.success)
            {
                return result;
            }

            return new Shift();
        }

        public async Task<string> SubmitRoasterDetails(EmployeeClass employeeDetails)
        {
            string empID = string.Empty;
            empID = await _cacheService.GetCachedStringAsync("EmployeeID");
            empID = empID != null ? empID : string.Empty;
            if (empID != string.Empty)
            {
                employeeDetails.employeeId = int.Parse(empID);
                var result = await _rosterRepository.SubmitRoasterDetails(employeeDetails);
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// When the lunch choice is the Na resource, lunch and lunchPreference keep whatever values
        /// the object already had. Otherwise lunch is set, and the preference is 0 for Veg and 1
        /// for any other choice. The dates list is replaced, not appended to.
        /// </summary>
        public EmployeeClass ConvertDateFormat(EmployeeClass employeeSelections, bool isBreakFastRequired, List<string> unformattedDates, bool isCabRequired, string lunchPrefered)
        {
            if (lunchPrefered != AppResources.Na)
            {
                employeeSelections.lunch = true;
                employeeSelections.lunchPreference = lunchPrefered == AppResources.Veg ? (int?)0 : (int?)1;
            }
            employeeSelections.breakfast = isBreakFastRequired;

            employeeSelections.dates = new List<string>();

            DateTime tempDate;
            foreach (var unformattedDate in unformattedDates)
            {
                // Each year-month-day string is rewritten as day/month/year. Strings that do not
                // parse exactly are dropped without notice, so the output can be shorter than the
                // input.
                if (DateTime.TryParseExact(
                     unformattedDate,
                     "yyyy-MM-dd",
                     CultureInfo.InvariantCulture,
                     DateTimeStyles.None,
                     out tempDate))
                {
                    // No culture is passed here, so the slash becomes the current culture's date
                    // separator.
                    string formatedDate = tempDate.ToString("dd/MM/yyyy");
                    employeeSelections.dates.Add(formatedDate);
                }
            }

            employeeSelections.cabrequired = isCabRequired;
            return employeeSelections;
        }
    }

}
