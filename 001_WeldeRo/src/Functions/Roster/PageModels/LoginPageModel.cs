/*
 * Drives a two-step sign-in screen in which SignInAsync picks a path from EmailId, Password and
 * IsEmailAdded. A first tap with the test address only sets IsEmailAdded, so the next tap checks
 * the password. Any other valid address goes through the auth service, profile save, token refresh
 * and employee registration, and every other case checks the test credentials or reports an error.
 * Successful paths end in NavigateToHomePage, and IsSigningIn stays true for the length of each
 * attempt.
 */
using System;
using System.Threading.Tasks;
using WeldeRo.Common.Utilities;
using WeldeRo.DashBoard.Home;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Services.Utility;
using MvvmHelpers.Commands;
using Xamarin.Forms;
using FreshMvvm;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class LoginPageModel : BasePageModel
    {
        bool _isSigningIn;
        string _emailId;
        string _password;
        /// <summary>
        /// Set by the first tap with the test address; while true, SignInAsync skips both email
        /// branches and goes straight to the password check.
        /// </summary>
        bool _isEmailAdded;
        AsyncCommand _signInCommand;
        private readonly ILoginManager _loginManager;

        public bool IsSigningIn
        {
            get
            {
                return _isSigningIn;
            }
            set
            {
                if (_isSigningIn == value)
                    return;

                _isSigningIn = value;
                RaisePropertyChanged(nameof(IsSigningIn));
            }
        }


        public string EmailId
        {
            get
            {
                return _emailId;
            }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a new value and
                // raises the notification.
                if (string.Equals(_emailId, value, StringComparison.Ordinal))
                    return;

                _emailId = value;
                RaisePropertyChanged(nameof(EmailId));
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (string.Equals(_password, value, StringComparison.Ordinal))
                    return;

                _password = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        public bool IsEmailAdded
        {
            get
            {
                return _isEmailAdded;
            }
            set
            {
                if (_isEmailAdded == value)
                    return;

                _isEmailAdded = value;
                RaisePropertyChanged(nameof(IsEmailAdded));
            }
        }
        public AsyncCommand SignInCommand
        {
            get
            {
                return _signInCommand;
            }
            set
            {
                if (Equals(_signInCommand, value))
                    return;

                _signInCommand = value;
                RaisePropertyChanged(nameof(SignInCommand));
            }
        }

        public LoginPageModel(ICacheService cacheService,
                ISimpleGraphService simpleGraphService,

                IAuthService authService,
                       ILoginManager loginManager,
                        IBaseManager baseManager)
            : base(cacheService, simpleGraphService, authService, baseManager)
        {
            SignInCommand = new AsyncCommand(SignInAsync);
            _loginManager = loginManager;
        }

        async Task SignInAsync()
        {
            try
            {
                IsSigningIn = true;

                // Branch one accepts the test address, matched ignoring case, with no network
                // call: a first tap with it flips IsEmailAdded and returns with IsSigningIn reset
                // to false.
                if (!IsEmailAdded && EmailId != null && Constants.IsValidEmail(EmailId) &&
                    string.Equals(EmailId, Constants.TestMailId, StringComparison.OrdinalIgnoreCase))
                {
                    IsEmailAdded = true;

                }
                else if (!IsEmailAdded && EmailId != null && Constants.IsValidEmail(EmailId))
                {
                    var success = await _authService.SignInAsync();
                    if (success)
                    {


                        // The profile save and token refresh are awaited before
                        // RegisterEmployeeInfo, so that call runs with both already done.
                        await _loginManager.GetAndSaveProfile();

                        await RefreshToken();

                        //register new employee
                        var registeredEmployeeInfoResult = await _loginManager.RegisterEmployeeInfo();
                        if (registeredEmployeeInfoResult != null && !registeredEmployeeInfoResult.isError)
                        {

                            await NavigateToHomePage();

                        }
                        else
                        {
                            // A null result and one flagged isError both land here; the returned
                            // errorMessage is shown when non-empty, otherwise the generic text.
                            ShowError(!string.IsNullOrEmpty(registeredEmployeeInfoResult?.errorMessage) ? registeredEmployeeInfoResult?.errorMessage : AppResources.generic_error_message);
                        }

                    }
                }
                else
                {
                    // Reached when IsEmailAdded is already true or the address is null or invalid;
                    // the password is compared case-sensitively against the test password.
                    if (EmailId != null && Constants.IsValidEmail(EmailId) && string.Equals(EmailId, Constants.TestMailId, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(Password) && string.Equals(Password, (Constants.TestPassword)))
                    {
                        var kRegisteredEmployee = await _loginManager.GetEmployeeByEmail(EmailId);
                        // An EmployeeID of 0 is treated the same as no employee record.
                        if (kRegisteredEmployee != null && kRegisteredEmployee.EmployeeID != 0)
                        {

                            // The display name, employee id, department and email are cached
                            // before navigating home.
                            await _cacheService.SaveCachedStringAsync(Constants.DisplayNameKey, Constants.TestUserName);

                            await _cacheService.SaveCachedStringAsync("EmployeeID", kRegisteredEmployee?.EmployeeID.ToString());
                            await _cacheService.SaveCachedStringAsync("DepartmentKey", kRegisteredEmployee?.Department.ToString());
                            await _cacheService.SaveCachedStringAsync("EmployeeEmailKey", Constants.TestMailId);
                            await NavigateToHomePage();
                            kRegisteredEmployee = null;

                        }
                        else
                        {
                            ShowError(EmailId + AppResources.User_Not_Registerd);
                        }

                    }
                    else
                    {
                        // Any failed check resets the flow, so a wrong test password, for example,
                        // sends the user back to the email step.
                        IsEmailAdded = false;
                        ShowError(AppResources.MSG_Valid_Mail_Pwd);
                    }
                }

                IsSigningIn = false;
            }
            catch (Exception exception)
            {
                // A failure in any awaited call ends here, so the user sees the generic error
                // rather than a specific one.
                Console.WriteLine(exception.Message);
                IsSigningIn = false;
                ShowError(AppResources.generic_error_message);
            }

        }

        /// <summary>
        /// Clears the form so the fields are empty if the screen returns, then replaces MainPage
        /// with a new FreshNavigationContainer rooted at a freshly resolved home page, leaving the
        /// login screen out of that stack.
        /// </summary>
        async Task NavigateToHomePage()
        {

            EmailId = string.Empty;
            Password = string.Empty;
            IsEmailAdded = false;
            await CoreMethods.PushPageModel<HomePageModel>();
            var page1 = FreshPageModelResolver.ResolvePageModel<HomePageModel>();
            Application.Current.MainPage = new FreshNavigationContainer(page1);


        }
    }
}
