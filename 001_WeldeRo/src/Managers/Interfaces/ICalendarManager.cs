/*
 * Calendar contract: fills roster dates into calendar items, loads shift times, and submits
 * selections as an EmployeeClass.
 */
using System.Threading.Tasks;
using WeldeRo.Functions.Roster.PageModels;
using System.Collections.Generic;
using WeldeRo.Services.Models;
using WeldeRo.Managers;

namespace WeldeRo.Managers.Interfaces
{
    public interface ICalendarManager
    {
        Task<List<DatesItem>> GetRoasterDatesForCalendar(List<DatesItem> datesItems);

        Task<string> SubmitRoasterDetails(EmployeeClass employeeClass);
        Task<Shift> GetListOfShiftTimes();


        /// <summary>
        /// Synchronous; yields the EmployeeClass type that SubmitRoasterDetails accepts.
        /// </summary>
        EmployeeClass ConvertDateFormat(EmployeeClass employeeSelections, bool isBreakFastRequired, List<string> unformattedDates, bool isCabRequired, string lunchPrefered);
    }
}
