// Stand-in for the Android platform, which can't be had here: does what the platform does for
// Xamarin.Forms and no more. One main-thread loop with a SynchronizationContext, timers and a
// ticker; system resources; answers to alerts, prompts and action sheets; pages marked
// platform-enabled and sent Appearing/Disappearing as MainPage and the navigation stack change.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public sealed class AndroidPlatform : IDisposable
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        Thread _mainThread;

        public Application App { get; private set; }

        public Func<AlertArguments, bool> AlertAnswer { get; set; } = ConsoleDialogs.Alert;
        public Func<ActionSheetArguments, string> ActionSheetAnswer { get; set; } = ConsoleDialogs.ActionSheet;
        public Func<PromptArguments, string> PromptAnswer { get; set; } = ConsoleDialogs.Prompt;

        public bool IsMainThread => Thread.CurrentThread == _mainThread;

        /// <summary>
        /// Starts the app and runs the main-thread loop on this thread until the host is disposed.
        /// </summary>
        public void Run(Func<Application> createApp)
        {
            Post(() => Launch(createApp));
            RunLoop();
        }

        /// <summary>
        /// Starts the app on a main thread of its own and returns once it has started.
        /// </summary>
        public void Start(Func<Application> createApp)
        {
            new Thread(RunLoop) { IsBackground = true, Name = "main" }.Start();
            Invoke(() => Launch(createApp));
        }

        public void Post(Action action)
        {
            try
            {
                _queue.Add(action);
            }
            catch (InvalidOperationException)
            {
                // The host has stopped; work posted afterwards is dropped, as on a closed app.
            }
        }

        /// <summary>
        /// Runs a function on the main thread and waits for its result.
        /// </summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsMainThread)
            {
                return function();
            }
            var result = new TaskCompletionSource<T>();
            Post(() =>
            {
                try
                {
                    result.SetResult(function());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action)
        {
            Invoke(() =>
            {
                action();
                return true;
            });
        }

        void RunLoop()
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Unhandled exception: " + e);
                }
            }
        }

        void Launch(Func<Application> createApp)
        {
            Ticker.SetDefault(null);
            Device.PlatformServices = new PlatformServices(this);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => args.SetResult(AlertAnswer(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => args.SetResult(ActionSheetAnswer(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => args.SetResult(PromptAnswer(args)));

            App = createApp();
            App.PageAppearing += (sender, page) =>
            {
                if (!(page is NavigationPage))
                {
                    Console.WriteLine($"Page: {page.GetType().Name} ({page.BindingContext?.GetType().Name})");
                }
            };
            App.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    App.MainPage?.SendDisappearing();
                }
            };
            App.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    Show(App.MainPage);
                }
            };
            if (App.MainPage != null)
            {
                Show(App.MainPage);
            }
            App.SendStart();
        }

        void Show(Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigation)
            {
                navigation.CurrentPage.IsPlatformEnabled = true;
                navigation.Pushed += (sender, e) => OnStackChanged(navigation, new[] { navigation.Navigation.NavigationStack[navigation.Navigation.NavigationStack.Count - 2] });
                navigation.Popped += (sender, e) => OnStackChanged(navigation, new[] { e.Page });
                navigation.PoppedToRoot += (sender, e) => OnStackChanged(navigation, ((PoppedToRootEventArgs)e).PoppedPages);
            }
            page.SendAppearing();
        }

        /// <summary>
        /// The page that was on top disappears and the new top appears, while the stack belongs to
        /// the page on screen.
        /// </summary>
        void OnStackChanged(NavigationPage navigation, IEnumerable<Page> gone)
        {
            if (navigation != App.MainPage)
            {
                return;
            }
            foreach (var page in gone)
            {
                page.SendDisappearing();
            }
            navigation.CurrentPage.IsPlatformEnabled = true;
            navigation.CurrentPage.SendAppearing();
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            _queue.CompleteAdding();
        }

        class MainThreadContext : SynchronizationContext
        {
            readonly AndroidPlatform _host;

            public MainThreadContext(AndroidPlatform host)
            {
                _host = host;
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                _host.Post(() => callback(state));
            }

            public override void Send(SendOrPostCallback callback, object state)
            {
                _host.Invoke(() => callback(state));
            }
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }
    }
}
