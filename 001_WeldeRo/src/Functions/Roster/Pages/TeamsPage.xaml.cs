/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeldeRo.Functions.Roster.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamsPage : BaseContentPage
    {
        public TeamsPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
