// Device UI stand-in for Acr.UserDialogs, which the registry does not serve: the loading dialog
// shows nothing here.
using System;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            return new LoadingDialog();
        }

        class LoadingDialog : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
