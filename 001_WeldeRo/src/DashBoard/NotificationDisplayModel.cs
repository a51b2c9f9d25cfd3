using System.ComponentModel;

namespace WeldeRo.DashBoard
{
    /// <summary>
    /// One card of the notifications panel; PropertyChanged.Fody raises the changes.
    /// </summary>
    public class NotificationDisplayModel : INotifyPropertyChanged
    {
        public string Title { get; set; }
        public bool IsRead { get; set; }
        public bool IsExpanded { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
