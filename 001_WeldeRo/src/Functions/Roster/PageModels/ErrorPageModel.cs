/*
 * Backs a retry screen whose retry command pops the screen only while the device reports a network
 * connection; otherwise the tap does nothing. Each instance also listens for a BaseCommand message
 * under the NavigateToLoginScreen key and pushes an error screen when one arrives.
 * NavigateToErrorPage pushes one directly through the main page's navigation without awaiting it.
 */
using System;
using System.Windows.Input;
using WeldeRo.Common.Utilities;
using WeldeRo.Functions.BaseFunctions;
using Plugin.Connectivity;
using Xamarin.Forms;
using FreshMvvm;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class ErrorPageModel : FreshBasePageModel
    {
        ICommand _retryCommand;
        public ICommand RetryCommand
        {
            get
            {
                return _retryCommand;
            }
            set
            {
                if (Equals(_retryCommand, value))
                    return;

                _retryCommand = value;
                RaisePropertyChanged(nameof(RetryCommand));
            }
        }
        public ErrorPageModel()
        {
            RetryCommand = new Command(RetryActionAsync);
            MessagingCenter.Subscribe<BaseCommand>(this, Constants.NavigateToLoginScreen, async (sender) =>
            {
                await CoreMethods.PushPageModel<ErrorPageModel>();
            });
        }

        /// <summary>
        /// Staying on the screen while offline lets the user tap retry again later.
        /// </summary>
        async void RetryActionAsync(object obj)
        {
            if (CrossConnectivity.Current.IsConnected)
                await CoreMethods.PopPageModel();
        }

        public void NavigateToErrorPage()
        {

            var page1 = FreshPageModelResolver.ResolvePageModel<ErrorPageModel>();
            Application.Current.MainPage.Navigation.PushAsync(page1);
        }
    }
}
