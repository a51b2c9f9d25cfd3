using System;
namespace WeldeRo.Common.Enum
{
    /// <summary>
    /// Values start at 1, so default(Features) is 0 and matches no feature. AllFeaturesAccessable
    /// is a separate value, not a combination of the others.
    /// </summary>
    public enum Features
    {
        /// <summary>
        /// The usage of Home feature
        /// </summary>
        Home = 1,
        /// <summary>
        /// The usage of Availability feature
        /// </summary>
        Availability = 2,
        /// <summary>
        /// The usage of Calendar feature
        /// </summary>
        Calendar = 3,
        /// <summary>
        /// The usage of Notification feature
        /// </summary>
        Notification = 4,
        /// <summary>
        /// If all the features in the app is accessable
        /// </summary>
        AllFeaturesAccessable = 5

    }
}
