/*
 * Declares async sign-in, sign-out, login, profile-token and refresh-token validation operations.
 */
using System.Threading.Tasks;

namespace WeldeRo.Services.Services.Utility
{
	public interface IAuthService
	{
        Task<bool> SignInAsync();
        Task<bool> showLogin();
        Task GetProfileToken();
        Task<bool> SignOutAsync();
        Task<bool> ValidateRefreshToken();
	}
}
