/*
 * Handles the work after sign-in. RegisterEmployeeInfo reads the signed-in user's profile from the
 * graph service, then looks the user up by email in the common repository. When no usable record
 * exists, it adds the user as a new active employee. It then caches the employee ID, department
 * and email. Failures come back as an Error rather than being thrown, and a failed add also signs
 * the user out.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using WeldeRo.RemoteRepository.Common.Interface;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;
using WeldeRo.Resources;

namespace WeldeRo.Managers
{
    public class LoginManager : ILoginManager
    {
        ICommonRepository _commonRepository;
        ISimpleGraphService _simpleGraphService;
        IAuthService _authService;
        ICacheService _cacheService;

        public LoginManager(ICommonRepository commonRepository, ISimpleGraphService simpleGraphService, IAuthService authService, ICacheService cacheService)
        {
            _commonRepository = commonRepository;
            _simpleGraphService = simpleGraphService;
            _authService = authService;
            _cacheService = cacheService;
        }

        public async Task GetAndSaveProfile()
        {
            // Only asks the auth service for the profile token; any saving happens inside that
            // service.
            await _authService.GetProfileToken();
        }

        public async Task<KRegisteredEmployee> GetEmployeeByEmail(string email)
        {
            KRegisteredEmployee registeredEmployee = new KRegisteredEmployee();
            return await _commonRepository.GetEmployeeByEmail(email);
        }

        public async Task<Error> RegisterEmployeeInfo()
        {
            // A fresh Error is returned on every path, and the success paths return it without
            // setting any field.
            Error error = new Error();
            KRegisteredEmployee registeredEmployee = await _simpleGraphService.GetNameAsync();
            // A null profile is swapped for an empty object so the lookup and the field copies
            // below still run.
            registeredEmployee = registeredEmployee != null ? registeredEmployee : new KRegisteredEmployee();
            KRegisteredEmployee employee = await _commonRepository.GetEmployeeByEmail(registeredEmployee?.Email);
            // A lookup that failed for any reason but not-found is reported, since the employee
            // may well be registered and must not be added again.
            if (employee != null && employee.isError && employee.errorCode != HttpStatusCode.NotFound.ToString())
            {
                error.isError = true;
                error.errorMessage = employee.errorMessage;
                return error;
            }
            // A record with EmployeeID 0 or no department is treated like a missing one; for
            // example, a lookup that returns ID 7 with an empty Department still leads to
            // AddEmployee.
            if (employee == null || (employee?.EmployeeID == 0 || String.IsNullOrEmpty(employee.Department)))
            {
                // Missing profile fields become empty strings rather than null, and the status is
                // always set to Active.
                KEmployee emp = new KEmployee()
                {
                    Name = String.IsNullOrEmpty(registeredEmployee?.Name) ? String.Empty : registeredEmployee?.Name,
                    Department = String.IsNullOrEmpty(registeredEmployee?.Department) ? string.Empty : registeredEmployee?.Department,
                    Email = String.IsNullOrEmpty(registeredEmployee?.Email) ? string.Empty : registeredEmployee?.Email,
                    position = String.IsNullOrEmpty(registeredEmployee?.position) ? string.Empty : registeredEmployee?.position,
                    Employeestatus = "Active",
                    ManegerEmail = String.IsNullOrEmpty(registeredEmployee?.ManegerEmail) ? string.Empty : registeredEmployee?.ManegerEmail,
                    ManegerName = String.IsNullOrEmpty(registeredEmployee?.ManegerName) ? string.Empty : registeredEmployee?.ManegerName,
                    ManegerPosition = String.IsNullOrEmpty(registeredEmployee?.ManegerPosition) ? string.Empty : registeredEmployee?.ManegerPosition,
                };
                var result = await _commonRepository.AddEmployee(emp);
                // AddEmployee's string result is taken as the new employee ID, and a null or empty
                // result counts as failure.
                if (!String.IsNullOrEmpty(result))
                {
                    // These are the same three cache keys that the existing-employee path writes
                    // below, so later readers find them whichever way registration went.
                    await _cacheService.SaveCachedStringAsync("EmployeeID", result.ToString());
                    await _cacheService.SaveCachedStringAsync("DepartmentKey", emp.Department);
                    await _cacheService.SaveCachedStringAsync("EmployeeEmailKey", emp.Email);
                    return error;
                }
                else
                {
                    // The user is signed out before the error is returned, so a failed add ends
                    // the session.
                    await _authService.SignOutAsync();
                    error.errorMessage = AppResources.ERR_Adding_Employee_Failed;
                    error.isError = true;
                    return error;
                }
            }

            // Reached only for an existing record with a nonzero ID and a department; the stored
            // values, not the profile's values, are cached.
            await _cacheService.SaveCachedStringAsync("EmployeeID", employee.EmployeeID.ToString());
            await _cacheService.SaveCachedStringAsync("DepartmentKey", employee.Department.ToString());
            await _cacheService.SaveCachedStringAsync("EmployeeEmailKey", employee.Email);
            return error;

        }


    }
}
