// Replacement for the roster API server that RestService calls, which can't be had here: the
// routes the app's repositories call, answered from RosterStore. Start it on this machine with
// --urls http://127.0.0.1:PORT and point the app at it with WELDERO_API_URL.
using System;
using System.Globalization;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace RosterApi
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            builder.Services.AddSingleton(RosterStore.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            var app = builder.Build();
            var api = app.MapGroup("/api");

            api.MapGet("/Employee/GetDepartment", (RosterStore store) => store.departments);
            api.MapGet("/Employee/GetAllEmployees", (RosterStore store) => store.employees);
            api.MapGet("/Employee/{email}", (string email, RosterStore store) =>
                store.FindEmployee(email) is Employee employee ? Results.Ok(employee) : Results.NotFound());
            api.MapPost("/Employee", (Employee employee, RosterStore store) =>
                Results.Ok(new { employeeid = store.SaveEmployee(employee).ToString() }));
            api.MapGet("/Permission/GetPermissions/{email}", (string email, RosterStore store) => store.Permissions(email));

            api.MapGet("/Roster/GetShiftTimings", (RosterStore store) => new { success = true, data = store.shifts, message = (string)null });
            api.MapGet("/Roster/GetRosters", (int? FilterByEmployeeId, string FilterByDate, string FilterByDepartment, RosterStore store) =>
            {
                if (FilterByEmployeeId != null)
                {
                    return store.FindRosters(r => r.employeeId == FilterByEmployeeId);
                }
                var date = DateTime.ParseExact(FilterByDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                return store.FindRosters(r => r.date == date && r.department == FilterByDepartment);
            });
            api.MapGet("/Roster/GetUpComingRosters", (int empId, RosterStore store) =>
                store.FindRosters(r => r.employeeId == empId && r.date >= DateTime.Today));
            api.MapPost("/Roster", (RosterRequest request, RosterStore store) =>
                store.AddRosters(request) is string refusal
                    ? Results.Ok(new { success = false, message = refusal })
                    : Results.Ok(new { success = true, data = request, message = "Success" }));
            api.MapDelete("/Roster/{id}", (int id, RosterStore store) =>
                store.DeleteRoster(id) ? Results.Text("Success") : Results.NotFound());

            api.MapPost("/notifications/send", (Notification notification, RosterStore store) =>
            {
                if (notification.Tags == null || notification.Tags.Count == 0 || string.IsNullOrEmpty(notification.Content))
                {
                    return Results.BadRequest();
                }
                store.AddNotification(notification);
                Console.WriteLine($"Notification to {string.Join(", ", notification.Tags)}: {notification.Content}");
                return Results.Ok();
            });
            return app;
        }
    }
}
