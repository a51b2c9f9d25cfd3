/*
 * Contract for GET, DELETE and POST calls, each resolving to a raw HttpResponseMessage.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace WeldeRo.Services.Services
{
    public interface IRestService
    {
        Task<HttpResponseMessage> GetAsync(string url);
        Task<HttpResponseMessage> DeleteAsync(string url);
        Task<HttpResponseMessage> PostAsync(string endPoint, object payload);
    }
}
