/*
 * Code-behind for a Xamarin.Forms page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace WeldeRo.Functions.Roster.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarPage : BaseContentPage
    {
        public CalendarPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
