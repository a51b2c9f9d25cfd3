/*
 * Runs a command at most once at a time, and only while the device reports a network connection.
 * Execute disables the command, then awaits AsyncCommand or opens the error page, and its finally
 * block always re-enables it. Subclasses override AsyncCommand and signal completion through the
 * passed TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshTinyIoC;
using Plugin.Connectivity;
using WeldeRo.Functions.Roster.PageModels;

namespace WeldeRo.Functions.BaseFunctions
{
    public class BaseCommand : ICommand
    {
        /// <summary>
        /// Makes CanExecute return false during a run even if a subclass resets _canExecuteCommand.
        /// </summary>
        private volatile bool _inProgress = false;
        private readonly Action<Object> _action;

        protected bool _canExecuteCommand = true;
        private readonly Object balanceLock = new Object();

        public BaseCommand(Action<object> action = null)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            if (_inProgress)
                return false;
            else
                return _canExecuteCommand;
        }

        public async void Execute(object parameter)
        {
            _canExecuteCommand = false;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            _inProgress = true;

            try
            {
                var errorPageModel = FreshTinyIoCContainer.Current.Resolve<ErrorPageModel>();
                if (CrossConnectivity.Current.IsConnected)
                {
                    var tcs = new TaskCompletionSource<bool>();
                    await AsyncCommand(tcs, parameter);
                    // Execute waits on both the returned task and tcs, so an override must
                    // complete tcs or the command stays disabled.
                    await tcs.Task;
                    return;
                }
                errorPageModel.NavigateToErrorPage();
            }catch(Exception ex)
            {
                // Errors are only logged; finally still re-enables the command.
                Console.WriteLine(ex.Message);
                return;
            }
            finally
            {
                _inProgress = false;
                _canExecuteCommand = true;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual Task AsyncCommand(TaskCompletionSource<bool> tcs, object parameter = null)
        {
            _action.Invoke(parameter);
            tcs.SetResult(true);
            return Task.FromResult(true);
        }


        }
}
