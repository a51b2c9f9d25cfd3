/*
 * Wraps the REST service for shared endpoints: notifications, employee registration and lookup,
 * shift timings, departments, all employees and permissions. Each method calls a relative path,
 * checks the HTTP status, reads the body as text and deserializes it with Newtonsoft.Json. On a
 * non-success status or an empty body, most methods return an empty default. Exceptions are logged
 * to the console and rethrown, except in GetEmployeeByEmail, which records them on the returned
 * object instead.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using WeldeRo.Common.Utilities;
using WeldeRo.Functions.Roster.PageModels;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.Resources;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WeldeRo.RemoteRepository.Common
{
    public class CommonRepository : ICommonRepository
    {
        private IRestService _restService;

        public CommonRepository(IRestService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// True only for a success status code; the response body is not read.
        /// </summary>
        public async Task<bool> SendNotification(Notification notification)
        {
            try
            {
                var responseMessage = await _restService.PostAsync(
                    "notifications/send",
                    notification
                );
                if (responseMessage.IsSuccessStatusCode)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns the employeeid value from the JSON reply, or an empty string when the status
        /// fails, the body is empty or the key is absent. The key lookup is case-sensitive. A body
        /// that is not a JSON object fails the cast, and that exception is rethrown.
        /// </summary>
        public async Task<string> AddEmployee(KEmployee kEmployee)
        {
            var result = string.Empty;

            try
            {
                var responseMessage = await _restService.PostAsync("Employee", kEmployee);

                if (responseMessage.IsSuccessStatusCode)
                {
                    string response = await responseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        var jsonResponse = (JObject)JsonConvert.DeserializeObject(response);
                        result = jsonResponse.ContainsKey("employeeid") ? jsonResponse["employeeid"].Value<string>() : "";
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
            // A JSON null under employeeid makes Value<string> return null, which is turned into
            // an empty string here.
            result = result != null ? result : string.Empty;
            return result;
        }

        /// <summary>
        /// Never throws and never returns null. Success gives the deserialized employee; a failed
        /// status or an exception gives a fresh object with isError set and an error message.
        /// </summary>
        public async Task<KRegisteredEmployee> GetEmployeeByEmail(string email)
        {
            KRegisteredEmployee result = new KRegisteredEmployee();
            try
            {
                var responseMessage = await _restService.GetAsync(
                    $"Employee/{ email}"
                );
                if (responseMessage.IsSuccessStatusCode)
                {
                    var response = await responseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        result = JsonConvert.DeserializeObject<KRegisteredEmployee>(response);
                    }
                }
                else
                {
                    result.isError = true;
                    result.errorCode = responseMessage.StatusCode.ToString();
                    // For a 401 the message is the e-mail immediately followed by the reason
                    // phrase, with no separator; other statuses use the reason phrase alone.
                    result.errorMessage = responseMessage.StatusCode == HttpStatusCode.Unauthorized ? email + responseMessage.ReasonPhrase : responseMessage.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                result.isError = true;
                result.errorMessage = AppResources.ERR_Internal_Exception;
            }
            // A body of JSON null deserializes to null, so it is replaced by an empty employee
            // here.
            result = result != null ? result : new KRegisteredEmployee();
            return result;
        }

        /// <summary>
        /// Returns the deserialized shift data when the call succeeds with a body, and a new empty
        /// Shift otherwise, leaving callers to check its success flag.
        /// </summary>
        public async Task<Shift> GetShiftTimings()
        {
            Shift result = new Shift();
            try
            {
                var responseMessage = await _restService.GetAsync(
                    "Roster/GetShiftTimings"
                );

                if (responseMessage.IsSuccessStatusCode)
                {
                    var response = await responseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        return JsonConvert.DeserializeObject<Shift>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            result = result != null ? result : new Shift();
            return result;
        }

        /// <summary>
        /// Returns only the DepartmentName of each department record, in server order.
        /// </summary>
        public async Task<IList<string>> GetDepartments()
        {
            List<string> result = new List<string>();
            try
            {
                var responseMessage = await _restService.GetAsync(
                $"Employee/GetDepartment"
                );

                if (responseMessage.IsSuccessStatusCode)
                {
                    var response = await responseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        foreach (var deptName in JsonConvert.DeserializeObject<List<Department>>(response))
                        {
                            result.Add(deptName.DepartmentName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            result = result != null ? result : new List<string>();
            return result;

        }

        /// <summary>
        /// The path comes from Constants.EndPointGetAllEmployee, not a literal. A body of JSON null
        /// is turned into an empty list below.
        /// </summary>
        public async Task<IList<KEmployee>> GetAllEmployees()
        {
            List<KEmployee> employees = new List<KEmployee>();

            try
            {
                var responseMessage = await _restService.GetAsync(
                           Constants.EndPointGetAllEmployee
                          );

                if (responseMessage.IsSuccessStatusCode)
                {
                    var response = await responseMessage.Content.ReadAsStringAsync();

                    if (!string.IsNullOrEmpty(response))
                    {
                        employees = JsonConvert.DeserializeObject<List<KEmployee>>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

            employees = employees != null ? employees : new List<KEmployee>();
            return employees;
        }

        /// <summary>
        /// The e-mail goes directly into the path. A failed status or an empty body leaves the
        /// initial empty list as the result.
        /// </summary>
        public async Task<IList<AppAccess>> PermissionAccess(string email)
        {
            List<AppAccess> appAccess = new List<AppAccess>();
            try
            {
                var responseMessage = await _restService.GetAsync(
                    $"Permission/GetPermissions/{email}");
                if (responseMessage.IsSuccessStatusCode)
                {
                    var response = await responseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(response))
                    {
                        appAccess = JsonConvert.DeserializeObject<List<AppAccess>>(response);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return appAccess;

        }

    }

}
