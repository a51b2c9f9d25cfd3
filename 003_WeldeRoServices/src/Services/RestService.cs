/*
 * Sends HTTP calls to one base address with a bearer token read from secure storage. Each method
 * first resets the Authorization header on the shared client, then joins the base address and the
 * given path into a Uri and sends. Errors thrown while building or sending the request become a
 * 503 response, so callers always check a status.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System.Net.Http.Headers;
using System.Net;
using Newtonsoft.Json;
using WeldeRo.Services.Models;
using System.Threading;

namespace WeldeRo.Services.Services
{
    public class RestService : IRestService
    {
        /// <summary>
        /// One client serves every call, so a header set on it applies to all later requests.
        /// </summary>
        HttpClient _client;
        // The environment variable WELDERO_API_URL points the app at another server.
        private string baseUrl = Environment.GetEnvironmentVariable("WELDERO_API_URL") ?? "https://roster-api.example/api/";

        public RestService()
        {
            _client = new HttpClient();
            // Three minutes, well above the 100-second default, before a slow call throws and
            // turns into the 503.
            _client.Timeout = TimeSpan.FromMinutes(3);
        }

        /// <summary>
        /// Runs before every request, so a token replaced under AccessToken is used on the next
        /// call; it sits outside the try blocks, so a storage failure reaches the caller.
        /// </summary>
        private async Task GetToken()
        {
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await SecureStorage.GetAsync("AccessToken"));
        }

        public async Task<HttpResponseMessage> GetAsync(string endPoint)
        {
            await GetToken();
            // A call that throws, such as a timeout, a bad address or no network, is logged and
            // returned as this 503 instead of rethrown, so callers tell it from a real not-found.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
            try
            {
                // The path is appended as-is: a base ending in api/ plus roster/5 gives
                // api/roster/5, while a leading slash would give a double slash.
                Uri uri = new Uri(string.Format(baseUrl + endPoint));
                response = await _client.GetAsync(uri);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return response;
        }

        public async Task<HttpResponseMessage> DeleteAsync(string url)
        {
            await GetToken();
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
            try
            {
                Uri uri = new Uri(string.Format(baseUrl + url));
                response =  await _client.DeleteAsync(uri);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return response;
        }

        public async Task<HttpResponseMessage> PostAsync(string endPoint, object payload)
        {
            await GetToken();
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
            try
            {
                Uri uri = new Uri(string.Format(baseUrl + endPoint));
                // Newtonsoft's default settings turn the payload into a UTF-8 JSON body.
                var body = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                response = await _client.PostAsync(uri, body);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return response;
        }
    }
}
