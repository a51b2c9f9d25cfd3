/*
 * Keeps a first-run integer in the platform settings store, reached through a reassignable factory
 * delegate, and exposes a reassignable main-thread dispatcher alongside it.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;

namespace WeldeRo
{
    public static class Settings
    {
        private const string FirstRunKey = "firstrun_key";
        private static readonly int FirstRunDefault = 0;

        public static Action<Action> DeviceBeginInvokeOnMainThread = act =>
        {
            Device.BeginInvokeOnMainThread(act);
        };

        /// <summary>
        /// Every property access calls this delegate afresh, so reassigning it redirects all later
        /// reads and writes.
        /// </summary>
        public static Func<ISettings> AppSettings = () => CrossSettings.Current;

        public static int AppFirstRun
        {
            get
            {
                // Yields 0 when the key was never stored.
                return AppSettings().GetValueOrDefault(FirstRunKey, FirstRunDefault);
            }
            set
            {
                AppSettings().AddOrUpdateValue(FirstRunKey, value);
            }
        }
    }
}
