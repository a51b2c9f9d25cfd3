/*
 * Supplies team data by passing department and roster-availability requests through to the common
 * and roster repositories, keyed by a date string and a department.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WeldeRo.Managers.Interfaces;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.RemoteRepository.Roster.Interface;
using WeldeRo.Services.Models;


namespace WeldeRo.Managers
{
    public class MyTeamManager : IMyTeamManager
    {
        IRosterRepository _rosterManager;
        ICommonRepository _commonRepository;

        public MyTeamManager(IRosterRepository rosterRepository, ICommonRepository commonRepository)
        {
            _rosterManager = rosterRepository;
            _commonRepository = commonRepository;
        }
        public async Task<IList<string>> GetDepartments()
        {
            return await _commonRepository.GetDepartments();
        }

        public async Task<IList<EmployeeRoster>> LoadAvailability(string date, string department)
        {
            // Starts as an empty collection so a failed fetch still returns a non-null, empty
            // result.
            ObservableCollection<EmployeeRoster> teamAvailabilityData = new ObservableCollection<EmployeeRoster>();
            try
            {
                teamAvailabilityData = await _rosterManager.GetTeamDetails(date, department);
            }
            catch (Exception ex)
            {
                // The error is only written to the console, so callers cannot tell a failure from
                // a date with no roster entries.
                Console.WriteLine(ex.Message);
            }
            return teamAvailabilityData;
        }
    }
}
