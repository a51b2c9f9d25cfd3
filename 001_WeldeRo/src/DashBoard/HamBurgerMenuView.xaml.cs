using Xamarin.Forms;

namespace WeldeRo.DashBoard
{
    /// <summary>
    /// The side menu: the user's name and picture and the menu entries; a tap runs
    /// Navigate_Command with the entry.
    /// </summary>
    public partial class HamBurgerMenuView : ContentView
    {
        public HamBurgerMenuView()
        {
            InitializeComponent();
        }
    }
}
