/*
 * Xamarin.Forms page code-behind whose constructor only loads the XAML-declared content.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace WeldeRo
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
