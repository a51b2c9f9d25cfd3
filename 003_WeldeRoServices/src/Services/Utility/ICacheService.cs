/*
 * Contract for a string cache keyed by name, plus deleting one object's entry or all entries.
 */
using System.Threading.Tasks;

namespace WeldeRo.Services.Services.Utility
{
	public interface ICacheService
	{
        Task DeleteAsync<T>(T dataObject);
        Task DeleteAllAsync();

        //Save cache
        Task SaveCachedStringAsync(string key, string value);

        //Get cache
        Task<string> GetCachedStringAsync(string key);
	}
}
