/*
 * Code-behind for a Xamarin.Forms page with its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeldeRo.Functions.Roster.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAvailabilityPage : BaseContentPage
    {
        public MyAvailabilityPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
