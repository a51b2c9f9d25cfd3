using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidHost;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using RosterApi;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeldeRo.Tests
{
    /// <summary>
    /// One run of the app as a person uses it: the backend stand-in on a free loopback port with
    /// fresh data, a device folder of its own, and the app started through the host stand-in as
    /// Program.Main starts it. Dialogs are answered by the test and recorded.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        /// <summary>
        /// The test account's password, which the device's setting gives the app.
        /// </summary>
        public const string TestPassword = "Roster@2026";

        readonly WebApplication _backend;

        /// <summary>
        /// A test may put its own middleware in front of the backend's routes.
        /// </summary>
        public AppRun(Action<WebApplication> configureBackend = null)
        {
            // The tests block pool threads while they wait on the app; with few pool threads the
            // host's timers, and with them the app's delays and animations, would fire late.
            ThreadPool.SetMinThreads(32, 32);
            _backend = RosterApi.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            configureBackend?.Invoke(_backend);
            _backend.StartAsync().GetAwaiter().GetResult();
            Store = _backend.Services.GetRequiredService<RosterStore>();
            DeviceDir = Directory.CreateTempSubdirectory("weldero-device").FullName;
            Environment.SetEnvironmentVariable("WELDERO_API_URL", _backend.Urls.First() + "/api/");
            Environment.SetEnvironmentVariable("WELDERO_DEVICE_DIR", DeviceDir);
            Environment.SetEnvironmentVariable("WELDERO_TEST_PASSWORD", TestPassword);
        }

        public RosterStore Store { get; }
        public string DeviceDir { get; }
        public AndroidPlatform Host { get; private set; }
        public List<string> Dialogs { get; } = new List<string>();
        public Func<AlertArguments, bool> AlertAnswer { get; set; } = args => false;
        public Func<ActionSheetArguments, string> ActionSheetAnswer { get; set; } = args => args.Cancel;
        public Func<PromptArguments, string> PromptAnswer { get; set; } = args => null;

        /// <summary>
        /// Starts the app, or starts it again as a new process would on the same device.
        /// </summary>
        public AppRun Start()
        {
            Host?.Dispose();
            Host = new AndroidPlatform
            {
                AlertAnswer = args => Record(args.Message, AlertAnswer(args)),
                ActionSheetAnswer = args => Record(args.Title, ActionSheetAnswer(args)),
                PromptAnswer = args => Record(args.Message, PromptAnswer(args)),
            };
            Host.Start(() => new App());
            return this;
        }

        T Record<T>(string dialog, T answer)
        {
            Dialogs.Add(dialog);
            return answer;
        }

        public T OnMain<T>(Func<T> function) => Host.Invoke(function);

        public void OnMain(Action action) => Host.Invoke(action);

        public Page CurrentPage => OnMain(() => (Application.Current.MainPage as NavigationPage)?.CurrentPage ?? Application.Current.MainPage);

        /// <summary>
        /// Waits until the condition holds on the main thread, for ten seconds at the most.
        /// </summary>
        public void WaitFor(Func<bool> condition, string what)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!OnMain(condition))
            {
                Assert.True(DateTime.UtcNow < deadline, "Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        public TPage WaitForPage<TPage>() where TPage : Page
        {
            WaitFor(() => CurrentPage is TPage, typeof(TPage).Name);
            return (TPage)CurrentPage;
        }

        public void StopBackend() => _backend.StopAsync().GetAwaiter().GetResult();

        public void Dispose()
        {
            Host?.Dispose();
            _backend.StopAsync().GetAwaiter().GetResult();
        }
    }
}
