/*
 * Turns the signed-in employee's upcoming rosters into display rows and forwards roster deletions.
 * The employee ID is read from the cache service under "EmployeeID", and the rosters come from the
 * roster repository. Deletion passes the repository's result straight through, while loading
 * swallows failures and returns whatever rows it has.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.Managers.Interfaces;
using WeldeRo.RemoteRepository.Roster.Interface;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;

namespace WeldeRo.Managers
{
    public class AvailabilityManager : IAvailabilityManager
    {
        private IRosterRepository _rosterRepository;
        private ICacheService _cacheService;
        public AvailabilityManager(IRosterRepository rosterRepository, ICacheService cacheService)
        {
            _rosterRepository = rosterRepository;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Returns true only when the repository reports that the server accepted the deletion; the
        /// repository itself turns HTTP and parsing failures into false.
        /// </summary>
        public async Task<bool> DeleteRoster(int rosterId)
        {
            var response = await _rosterRepository.DeleteRoster(rosterId);
            if (response)
            {
                return true;
            }
            return false;
        }

        public async Task<IList<UIRosterDetail>> LoadEmployeeData()
        {
            var uIRosterDetail = new List<UIRosterDetail>();

            // Any exception, including the FormatException that int.Parse throws for a non-numeric
            // cached ID, is logged and the rows built so far are returned, so callers get an empty
            // or partial list instead of an error.
            try
            {
                string empID = await _cacheService.GetCachedStringAsync("EmployeeID");
                if (!string.IsNullOrEmpty(empID))
                {
                    var employeeRosters = await _rosterRepository.GetUpComingRosters(int.Parse(empID));

                    if (employeeRosters != null)
                    {
                        foreach (var employeeRoster in employeeRosters)
                        {
                            // Only these four roster fields are copied into each display row.
                            uIRosterDetail.Add(new UIRosterDetail()
                            {
                                Department = employeeRoster.Department,
                                Date = employeeRoster.Date,
                                CabRequired = employeeRoster.CabRequired,
                                RosterId = employeeRoster.RosterId
                            });
                        }

                    }

                    return uIRosterDetail;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return uIRosterDetail;
        }

    }
}
