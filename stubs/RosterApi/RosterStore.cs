// Replacement for the roster API server that RestService calls, which can't be had here: its data,
// kept in memory and seeded from seed.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace RosterApi
{
    public class Department
    {
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
    }

    public class Role
    {
        public int approleid { get; set; }
        public string name { get; set; }
        public List<string> unaccessableModules { get; set; }
    }

    public class Employee
    {
        public int EmployeeID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
        public string position { get; set; }
        public string Employeestatus { get; set; }
        public string ManegerName { get; set; }
        public string ManegerEmail { get; set; }
        public string ManegerPosition { get; set; }
        public int approleid { get; set; }
    }

    public class ShiftTiming
    {
        public int shiftId { get; set; }
        public string shiftCode { get; set; }
        public string shiftDesc { get; set; }
    }

    public class RosterRow
    {
        public int rosterid { get; set; }
        public int employeeId { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string department { get; set; }
        public DateTime date { get; set; }
        public string cabrequired { get; set; }
        public string breakfast { get; set; }
        public string lunch { get; set; }
        public string lunchPreference { get; set; }
        public string shift { get; set; }
    }

    /// <summary>
    /// A roster request: the calendar's (dates dd/MM/yyyy, with meals and shift) or AddRosterData's
    /// (dates yyyy-MM-dd, cab only).
    /// </summary>
    public class RosterRequest
    {
        public int employeeId { get; set; }
        public List<string> dates { get; set; }
        public bool cabrequired { get; set; }
        public bool breakfast { get; set; }
        public bool lunch { get; set; }
        public int? lunchPreference { get; set; }
        public string shift { get; set; }
    }

    public class Notification
    {
        public List<int> Platform { get; set; }
        public string Handle { get; set; }
        public List<string> Tags { get; set; }
        public string Content { get; set; }
    }

    public class RosterStore
    {
        static readonly string[] DateFormats = { "dd/MM/yyyy", "yyyy-MM-dd" };
        readonly object _gate = new object();
        int _nextRosterId = 1;

        public int defaultApproleid { get; set; }
        public List<Department> departments { get; set; }
        public List<Role> roles { get; set; }
        public List<Employee> employees { get; set; }
        public List<ShiftTiming> shifts { get; set; }
        public List<RosterRow> Rosters { get; } = new List<RosterRow>();
        public List<Notification> Notifications { get; } = new List<Notification>();

        public static RosterStore Load(string seedFile)
        {
            return JsonSerializer.Deserialize<RosterStore>(File.ReadAllText(seedFile));
        }

        public Employee FindEmployee(string email)
        {
            lock (_gate)
            {
                return employees.FirstOrDefault(e => string.Equals(e.Email, email, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Adds the employee, or updates the one with the same email; gives its id.
        /// </summary>
        public int SaveEmployee(Employee employee)
        {
            lock (_gate)
            {
                var existing = employees.FirstOrDefault(e => string.Equals(e.Email, employee.Email, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    employee.EmployeeID = employees.Select(e => e.EmployeeID).DefaultIfEmpty().Max() + 1;
                    employee.approleid = defaultApproleid;
                    employees.Add(employee);
                    return employee.EmployeeID;
                }
                employee.EmployeeID = existing.EmployeeID;
                employee.approleid = existing.approleid;
                employees[employees.IndexOf(existing)] = employee;
                return employee.EmployeeID;
            }
        }

        public IEnumerable<object> Permissions(string email)
        {
            var employee = FindEmployee(email);
            var role = roles.FirstOrDefault(r => r.approleid == employee?.approleid);
            return (role?.unaccessableModules ?? new List<string>()).Select((module, index) => new { appaccessId = index + 1, unaccessableModule = module, role.approleid });
        }

        public List<RosterRow> FindRosters(Func<RosterRow, bool> filter)
        {
            lock (_gate)
            {
                return Rosters.Where(filter).OrderBy(r => r.date).ToList();
            }
        }

        /// <summary>
        /// Rosters the employee on each date, or gives why it can't: null when it was done.
        /// </summary>
        public string AddRosters(RosterRequest request)
        {
            lock (_gate)
            {
                var employee = employees.FirstOrDefault(e => e.EmployeeID == request.employeeId);
                if (employee == null)
                {
                    return $"Employee {request.employeeId} is not registered";
                }
                if (request.dates == null || request.dates.Count == 0)
                {
                    return "No dates were selected";
                }
                var dates = new List<DateTime>();
                foreach (var text in request.dates)
                {
                    if (!DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    {
                        return $"{text} is not a date";
                    }
                    if (Rosters.Any(r => r.employeeId == employee.EmployeeID && r.date == date))
                    {
                        return $"You are already rostered on {date:dd/MM/yyyy}";
                    }
                    dates.Add(date);
                }
                foreach (var date in dates)
                {
                    Rosters.Add(new RosterRow
                    {
                        rosterid = _nextRosterId++,
                        employeeId = employee.EmployeeID,
                        name = employee.Name,
                        email = employee.Email,
                        department = employee.Department,
                        date = date,
                        cabrequired = request.cabrequired ? "Yes" : "No",
                        breakfast = request.breakfast ? "Yes" : "No",
                        lunch = request.lunch ? "Yes" : "No",
                        lunchPreference = request.lunchPreference == null ? null : request.lunchPreference == 0 ? "Veg" : "Non Veg",
                        shift = request.shift,
                    });
                }
                return null;
            }
        }

        public bool DeleteRoster(int id)
        {
            lock (_gate)
            {
                return Rosters.RemoveAll(r => r.rosterid == id) > 0;
            }
        }

        public void AddNotification(Notification notification)
        {
            lock (_gate)
            {
                Notifications.Add(notification);
            }
        }
    }
}
