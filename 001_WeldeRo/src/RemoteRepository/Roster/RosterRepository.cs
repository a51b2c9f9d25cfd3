/*
 * Performs the roster HTTP calls: delete, list all or upcoming rosters for an employee, list a
 * team's rosters, add dates and submit a full request. Unlike the common repository, every method
 * here catches exceptions, logs them to the console and returns a neutral value: false, an empty
 * collection or an empty string. Callers therefore see a failure only through that value. The
 * collection methods never return null. The boolean methods count a call as successful only when
 * the status succeeds and the body text contains "Success".
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using WeldeRo.RemoteRepository.Roster.Interface;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services;
using Newtonsoft.Json;

namespace WeldeRo.RemoteRepository.Roster
{
    public class RosterRepository : IRosterRepository
    {
        private IRestService restService;

        public RosterRepository(IRestService restService)
        {
            this.restService = restService;
        }

        public async Task<bool> DeleteRoster(int rosterId)
        {
            try
            {
                HttpResponseMessage httpResponse = await restService.DeleteAsync($"Roster/{rosterId}");

                if (httpResponse.IsSuccessStatusCode)
                {
                    string response = await httpResponse.Content.ReadAsStringAsync();
                    // This is an ordinal, case-sensitive substring match, so a body containing
                    // "Success" anywhere counts as success.
                    if (!string.IsNullOrEmpty(response) && response.Contains("Success"))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Filters on the server by employee ID; a failed status or an empty body gives an empty
        /// collection.
        /// </summary>
        public async Task<ObservableCollection<EmployeeRoster>> GetRosterData(int employeeId)
        {
            ObservableCollection<EmployeeRoster> employeeRosters = new ObservableCollection<EmployeeRoster>();

            try
            {
                HttpResponseMessage httpResponse = await restService.GetAsync($"Roster/GetRosters?FilterByEmployeeId={employeeId.ToString()}");

                if (httpResponse.IsSuccessStatusCode)
                {
                    employeeRosters = new ObservableCollection<EmployeeRoster>();
                    string response = await httpResponse.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        // A body of JSON null makes this null, which the check below replaces with
                        // an empty collection.
                        employeeRosters = JsonConvert.DeserializeObject<ObservableCollection<EmployeeRoster>>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            employeeRosters = employeeRosters != null ? employeeRosters : new ObservableCollection<EmployeeRoster>();
            return employeeRosters;
        }


        /// <summary>
        /// Follows the same steps as GetRosterData but calls the upcoming-rosters endpoint with an
        /// empId parameter.
        /// </summary>
        public async Task<ObservableCollection<EmployeeRoster>> GetUpComingRosters(int employeeId)
        {
            ObservableCollection<EmployeeRoster> employeeRosters = new ObservableCollection<EmployeeRoster>();

            try
            {
                HttpResponseMessage httpResponse = await restService.GetAsync($"Roster/GetUpComingRosters?empId={employeeId.ToString()}");

                if (httpResponse.IsSuccessStatusCode)
                {
                    employeeRosters = new ObservableCollection<EmployeeRoster>();
                    string response = await httpResponse.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        employeeRosters = JsonConvert.DeserializeObject<ObservableCollection<EmployeeRoster>>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            employeeRosters = employeeRosters != null ? employeeRosters : new ObservableCollection<EmployeeRoster>();
            return employeeRosters;
        }



        /// <summary>
        /// Posts the employee ID, the cab flag and the selected dates. True needs both a success
        /// status and "Success" in the body.
        /// </summary>
        public async Task<bool> AddRosterData(AddEmployeeRoster addEmployeeRoster)
        {
            try
            {
                HttpResponseMessage httpResponse = await restService.PostAsync("Roster", addEmployeeRoster);

                if (httpResponse.IsSuccessStatusCode)
                {
                    string response = await httpResponse.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response) && response.Contains("Success"))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Uses the same GetRosters endpoint as GetRosterData but filters by date and department,
        /// both placed into the query string as given.
        /// </summary>
        public async Task<ObservableCollection<EmployeeRoster>> GetTeamDetails(string date, string department)
        {
            ObservableCollection<EmployeeRoster> employeeRosters = new ObservableCollection<EmployeeRoster>();

            try
            {
                HttpResponseMessage httpResponse = await restService.GetAsync($"Roster/GetRosters?FilterByDate={date}&FilterByDepartment={department}");

                if (httpResponse.IsSuccessStatusCode)
                {
                    employeeRosters = new ObservableCollection<EmployeeRoster>();
                    string response = await httpResponse.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        employeeRosters = JsonConvert.DeserializeObject<ObservableCollection<EmployeeRoster>>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            employeeRosters = employeeRosters != null ? employeeRosters : new ObservableCollection<EmployeeRoster>();
            return employeeRosters;
        }

        /// <summary>
        /// Posts to the same Roster endpoint as AddRosterData, but with the full employee request,
        /// and reads a structured reply instead of scanning the text.
        /// </summary>
        public async Task<string> SubmitRoasterDetails(EmployeeClass employeeClass)
        {
            try
            {
                HttpResponseMessage httpResponse = await restService.PostAsync("Roster", employeeClass);

                if (httpResponse.IsSuccessStatusCode)
                {
                    EmployeeRosterResponse response = JsonConvert.DeserializeObject<EmployeeRosterResponse>(await httpResponse.Content.ReadAsStringAsync());

                    // Returns the success resource string when the reply reports Success, and
                    // otherwise the server's Message when it is not empty. A failed status, an
                    // unparsable body or any other exception falls through to an empty string,
                    // which the calendar manager also returns when no ID is cached.
                    if (response != null && response.Success)
                    {
                        return Resources.AppResources.success;
                    }
                    else if (!response.Success && !string.IsNullOrEmpty(response.Message.ToString()))
                    {
                        return response.Message.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }

    }
}
