/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared layout through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeldeRo.Functions.Roster.Pages
{
    public partial class SupportPage : BaseContentPage
    {
        public SupportPage()
        {
            InitializeComponent();
        }
    }
}
