/*
 * Content view whose tap handler marks the tapped notification's model as read, animates its arrow
 * icon and toggles whether the item is expanded.
 */
using Xamarin.Forms;

namespace WeldeRo.DashBoard
{
    public partial class NotificationView : ContentView
    {
        public NotificationView()
        {
            InitializeComponent();
        }

        async void ExpandCollapse_Tapped(object sender, System.EventArgs e)
        {
            if (sender is View grid)
            {
                // Taps on views whose BindingContext is not a NotificationDisplayModel do nothing.
                if (grid.BindingContext is NotificationDisplayModel model)
                {
                    //If not read, mark item as read
                    if (!model.IsRead)
                    {
                        model.IsRead = true;
                    }

                    //Grab Expand/Collapse Icon and rotate it accordingly
                    var image = grid.FindByName<Image>("ArrowIcon");

                    // If no ArrowIcon is found, the expanded state still toggles, only without
                    // animation.
                    if (image != null)
                    {
                        // Collapsed items rotate to 180; the flag flips only after the 250 ms
                        // animation finishes.
                        if (!model.IsExpanded)
                        {
                            await image.RotateTo(180, 250);
                        }
                        else
                        {
                            await image.RotateTo(0, 250);
                        }
                    }

                    model.IsExpanded = !model.IsExpanded;
                }
            }
        }
    }
}
