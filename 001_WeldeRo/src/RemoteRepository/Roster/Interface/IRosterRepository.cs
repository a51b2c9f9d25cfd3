using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WeldeRo.Services.Models;
namespace WeldeRo.RemoteRepository.Roster.Interface
{
	public interface IRosterRepository
    {
        /// <summary>
        /// To retrieve the roster pattern submitted by the employee using their employee Id.
        /// </summary>
        Task<ObservableCollection<EmployeeRoster>> GetRosterData(int employeeId);


        /// <summary>
        /// Unlike GetRosterData, which returns the submitted pattern, this returns the upcoming
        /// rosters for the same employee Id.
        /// </summary>
        Task<ObservableCollection<EmployeeRoster>> GetUpComingRosters(int employeeId);

        /// <summary>
        /// Delete specfic roster from existing list of submitted roster pattern using Roster Id. 
        /// </summary>
        Task<bool> DeleteRoster(int rosterId);

        /// <summary>
        /// Function for employees to select rosters
        /// </summary>
        Task<bool> AddRosterData(AddEmployeeRoster addEmployeeRoster);

        /// <summary>
        /// Keyed by date and department name rather than an employee Id, and returns every matching
        /// roster for that team.
        /// </summary>
        Task<ObservableCollection<EmployeeRoster>> GetTeamDetails(string date, string department);


        /// <summary>
        /// Submit the selected roasters of the employees,
        /// </summary>
        /// <param name="employeeClass">selected payload based on the GUI.</param>
        /// <returns>On Successful response.</returns>
        Task<string> SubmitRoasterDetails(EmployeeClass employeeClass);
    }
}
