using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace WeldeRo.Tests
{
    /// <summary>
    /// The backend's roster rules, on the requests that the calendar and AddRosterData post.
    /// </summary>
    public class RosterApiTests
    {
        [Fact]
        public async Task RosterRequestsInEitherDateFormAreRefusedWithTheirReason()
        {
            using var run = new AppRun();
            using var client = new HttpClient { BaseAddress = new Uri(run.ApiUrl) };
            async Task<string> Post(object request) => await (await client.PostAsJsonAsync("Roster", request)).Content.ReadAsStringAsync();

            Assert.Contains("\"success\":true", await Post(new { employeeId = 1, dates = new[] { "2027-01-04" }, cabrequired = true }));
            Assert.Contains("already rostered on 04/01/2027", await Post(new { employeeId = 1, dates = new[] { "05/01/2027", "04/01/2027" } }));
            Assert.Single(run.Store.Rosters);
            Assert.Contains("Employee 99 is not registered", await Post(new { employeeId = 99, dates = new[] { "2027-01-05" } }));
            Assert.Contains("No dates were selected", await Post(new { employeeId = 1, dates = new string[0] }));
            Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync("Roster/99")).StatusCode);
        }
    }
}
