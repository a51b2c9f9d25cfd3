/*
 * Wraps page content in a hamburger control template chosen by branding, and sends the back button
 * to the bound page model's home command.
 */
using System;
using WeldeRo.Functions.BaseFunctions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WeldeRo.Templates;

namespace WeldeRo.Functions.Roster.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseContentPage : ContentPage
    {
        ControlTemplate hamburgerTemplate = new ControlTemplate(typeof(HamburgerTemplate));
        ControlTemplate redHamburgerTemplate = new ControlTemplate(typeof(RedHamburgerThemeTemplate));

        public BaseContentPage()
        {
            InitializeComponent();

            // A null or empty App.Branding selects the plain template; any non-empty value selects
            // the red one.
            if (String.IsNullOrEmpty(App.Branding))
            {
                ControlTemplate = hamburgerTemplate;
            }
            else
            {
                ControlTemplate = redHamburgerTemplate;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as BasePageModel).HomeButtonCommand.Execute(null);
            // Returning true marks the press as handled, so the default back navigation does not
            // also run.
            return true;
        }
    }
}
