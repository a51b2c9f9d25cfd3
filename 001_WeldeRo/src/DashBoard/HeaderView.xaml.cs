using System;
using Xamarin.Forms;

namespace WeldeRo.DashBoard
{
    /// <summary>
    /// The page header: title, back and home buttons and the notification bell. The bell runs the
    /// page model's command and raises NotificationTapped, which opens the template's panel.
    /// </summary>
    public partial class HeaderView : ContentView
    {
        public event EventHandler NotificationTapped;

        public HeaderView()
        {
            InitializeComponent();
        }

        void NotificationButton_Clicked(object sender, EventArgs e)
        {
            NotificationTapped?.Invoke(this, e);
        }
    }
}
