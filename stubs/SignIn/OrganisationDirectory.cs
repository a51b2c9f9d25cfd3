// Stand-in for the organisation's directory service, which can't be had here: the accounts come
// from directory.json, and the signed-in account is kept in the device's secure storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WeldeRo.Services.Models;
using Xamarin.Essentials;

namespace WeldeRo.Common
{
    static class OrganisationDirectory
    {
        public const string SignedInAccountKey = "SignedInAccount";

        static readonly Lazy<List<KRegisteredEmployee>> Accounts = new Lazy<List<KRegisteredEmployee>>(() =>
        {
            using (var reader = new StreamReader(typeof(OrganisationDirectory).Assembly.GetManifestResourceStream("directory.json")))
            {
                return JsonConvert.DeserializeObject<List<KRegisteredEmployee>>(reader.ReadToEnd());
            }
        });

        public static KRegisteredEmployee Find(string email)
        {
            return Accounts.Value.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public static async Task<KRegisteredEmployee> SignedInAsync()
        {
            return Find(await SecureStorage.GetAsync(SignedInAccountKey));
        }
    }
}
