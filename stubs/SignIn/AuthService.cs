// Stand-in for the organisation's sign-in service, which can't be had here: the work account is
// asked for with a page prompt, and only an account of the directory signs in. Sessions here
// don't expire.
using System;
using System.Threading.Tasks;
using WeldeRo.Services.Services.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WeldeRo.Common
{
    public class AuthService : IAuthService
    {
        public async Task<bool> SignInAsync()
        {
            var email = await Application.Current.MainPage.DisplayPromptAsync("Sign in", "Work account", keyboard: Keyboard.Email);
            var account = OrganisationDirectory.Find(email);
            if (account == null)
            {
                return false;
            }
            await SecureStorage.SetAsync("AccessToken", Guid.NewGuid().ToString("N"));
            await SecureStorage.SetAsync(OrganisationDirectory.SignedInAccountKey, account.Email);
            return true;
        }

        public Task<bool> showLogin()
        {
            return SignInAsync();
        }

        public async Task GetProfileToken()
        {
            var account = await OrganisationDirectory.SignedInAsync();
            if (account != null)
            {
                await SecureStorage.SetAsync("displayName", account.Name);
            }
        }

        public Task<bool> SignOutAsync()
        {
            SecureStorage.Remove("AccessToken");
            SecureStorage.Remove(OrganisationDirectory.SignedInAccountKey);
            SecureStorage.Remove("displayName");
            return Task.FromResult(true);
        }

        public Task<bool> ValidateRefreshToken()
        {
            return Task.FromResult(true);
        }
    }
}
