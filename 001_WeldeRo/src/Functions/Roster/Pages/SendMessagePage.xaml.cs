/*
 * Xamarin.Forms page derived from BaseContentPage whose constructor builds the layout declared in
 * its XAML.
 */
using System.Runtime.CompilerServices;
using WeldeRo.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WeldeRo.Functions.Roster.Pages {
    public partial class SendMessagePage : BaseContentPage {
        public SendMessagePage() {
            InitializeComponent();
        }
    }
}
