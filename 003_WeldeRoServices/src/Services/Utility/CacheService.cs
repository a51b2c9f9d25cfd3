/*
 * Wraps platform secure storage as a string key/value cache, moving deletes onto the thread pool.
 */
using System;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace WeldeRo.Services.Services.Utility
{
	public class CacheService : ICacheService
    {
        public CacheService() {}
        //Delete object from cache
        public async Task DeleteAsync<T>(T data)
        {
            await Task.Run<bool>(() =>
            {
                // The key is the argument's runtime type name, so only an entry saved under that
                // name goes; a null argument throws.
                return SecureStorage.Remove(data.GetType().ToString());
            });
        }

        //Delete all objects from cache
        public async Task DeleteAllAsync()
        {
            await Task.Run(() =>
            {
                // Also clears the AccessToken that RestService reads, so later requests carry no
                // stored token.
                SecureStorage.RemoveAll();
            });
        }

        //Save data in key/value
        public async Task SaveCachedStringAsync(string key, string value)
        {
            await SecureStorage.SetAsync(key, value);
        }

        //Get data from key/Value
        public async Task<string> GetCachedStringAsync(string key)
        {
            return await SecureStorage.GetAsync(key);
        }
	}
}
