namespace WeldeRo.Services.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Supported push notification platforms
    /// </summary>
    public enum MobilePlatform
    {
        /// <summary>
        /// Firebase payload
        /// </summary>
        fcm = 1,

        /// <summary>
        /// Apple payload
        /// </summary>
        apns = 2,

        /// <summary>
        /// Windows payload
        /// </summary>
        wns = 3
    }

    /// <summary>
    /// Supported notification format
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Gets or sets notification platform
        /// </summary>
        public IList<MobilePlatform> Platform { get; set; }

        /// <summary>
        /// Gets or sets device handler token
        /// </summary>
        public string Handle { get; set; }

        /// <summary>
        /// Gets or sets device tags
        /// </summary>
        public List<string> Tags { get; set; }

        /// <summary>
        /// Gets or sets content which follows notification type format 
        /// </summary>
        public string Content { get; set; }
    }
}
