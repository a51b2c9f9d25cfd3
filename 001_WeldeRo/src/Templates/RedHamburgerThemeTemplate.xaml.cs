/*
 * Runs a Grid template with two overlays: a hamburger menu that slides in from the left and a
 * notification panel that drops in from the top, each opened and closed by tap handlers. Each
 * handler reads a private visibility flag to choose between the in and out animation, then updates
 * that flag. The animations are sized from Application.Current.MainPage, so a main page must exist
 * before any handler runs. Opening the notification panel while the menu is open hides the menu at
 * once, with no slide.
 */
using System;
using System.Threading.Tasks;
using WeldeRo.DashBoard;
using MvvmHelpers.Commands;
using Xamarin.Forms;

namespace WeldeRo.Templates
{
    public partial class RedHamburgerThemeTemplate : Grid
    {
        /// <summary>
        /// Backing fields for the two state properties, whose setters raise OnPropertyChanged only
        /// when the value actually changes.
        /// </summary>
        bool _ishamburgerVisible;
        bool _isNotificationVisible;

        public RedHamburgerThemeTemplate()
        {
            // InitializeComponent must run first so that hamburger and NotificationPannel exist;
            // both start hidden with their flags false, so the first tap on either button opens
            // it.
            InitializeComponent();
            hamburger.IsVisible = false;
            ishamburgerVisible = false;
            NotificationPannel.IsVisible = false;
            isNotificationVisible = false;
        }

        // It will store the state of the burger icon
        bool ishamburgerVisible
        {
            get => _ishamburgerVisible;
            set
            {
                if (_ishamburgerVisible == value) return;
                this._ishamburgerVisible = value;
                OnPropertyChanged(nameof(ishamburgerVisible));
            }
        }

        // It will store the state of the notification icon
        bool isNotificationVisible
        {
            get => _isNotificationVisible;
            set
            {
                if (_isNotificationVisible == value) return; 
                this._isNotificationVisible = value;
                OnPropertyChanged(nameof(isNotificationVisible));
            }
        }

        /// <summary>
        /// The flag is read before it is flipped, so a closed menu animates in and the flag then
        /// becomes true, and an open one animates out and the flag becomes false.
        /// </summary>
        void BurgerButton_Clicked(object sender, EventArgs e)
        {
            if (!ishamburgerVisible)
            {
                AnimateInHamburger();
            }
            else
            {
                AnimateOutHamburger();
            }
            ishamburgerVisible = !ishamburgerVisible;           
        }

        void TappedOutsideHamburger(object sender, EventArgs e)
        {
            if (ishamburgerVisible)
            {
                AnimateOutHamburger();
            }
            // A tap while the menu is already closed leaves it closed.
            ishamburgerVisible = false;
        }
        /// <summary>
        /// On a page 400 units wide, TranslationX runs from -400 to 0 over 500 ms at a 16 ms frame
        /// rate, while opacity reaches 1 within the first 20 percent, about 100 ms.
        /// </summary>
        void AnimateInHamburger()
        {
            hamburger.IsVisible = true;

            var parentAnimation = new Animation();
            var slideTrackA = new Animation(
                (v) => hamburger.TranslationX = v,
                -Application.Current.MainPage.Width, 0);
            var opacityTrackA = new Animation((v) => hamburger.Opacity = v, 0, 1);

            parentAnimation.Add(0, 1, slideTrackA);
            parentAnimation.Add(0, 0.2, opacityTrackA);
            // The menu's commits use the owner this and the name "Slide". Committing again under
            // that name ends the menu's running slide, so a quick second tap takes over from the
            // first; the notification panel's slides have a name of their own.
            parentAnimation.Commit(this, "Slide", rate: 16, length: 500, easing: Easing.Linear);
        }

        /// <summary>
        /// Plays the opening animation in reverse and leaves hamburger.IsVisible unchanged, so the
        /// menu ends off screen at zero opacity.
        /// </summary>
        void AnimateOutHamburger()
        {
            var parentAnimation = new Animation();
            var slideTrackA = new Animation(
                (v) => hamburger.TranslationX = v,
                0, -Application.Current.MainPage.Width);
            var opacityTrackA = new Animation((v) => hamburger.Opacity = v, 1, 0);

            parentAnimation.Add(0, 1, slideTrackA);
            parentAnimation.Add(0, 0.2, opacityTrackA);
            parentAnimation.Commit(this, "Slide", rate: 16, length: 500, easing: Easing.Linear);
        }

        void NotificationButton_Tapped(object sender, EventArgs e)
        {
            if (!isNotificationVisible)
            {
                // for tapping on reminder when hamburger already opened
                ishamburgerVisible = (ishamburgerVisible) ? !ishamburgerVisible : ishamburgerVisible;
                // After the line above, ishamburgerVisible is always false, so this hides the menu
                // immediately instead of calling AnimateOutHamburger.
                hamburger.IsVisible = ishamburgerVisible;
                AnimateInNotification();
            }
            else
            {
                AnimateOutNotification();
            }
            isNotificationVisible = !isNotificationVisible;
        }

        /// <summary>
        /// Only ever closes the panel; the flag is forced to false whatever its earlier state.
        /// </summary>
        void Close_NotificationPannel(object sender, EventArgs e)
        {
            if (isNotificationVisible)
            {
                AnimateOutNotification();
            }
            isNotificationVisible = false;
        }

        async void Close_NotificationPannelFromClearButton(object sender, EventArgs e)
        {
            await Task.Delay(500);// Delay to wait for delete animation to finish
            // The flag is checked after the delay, so if the panel was closed during those 500 ms,
            // no second out-animation starts.
            if (isNotificationVisible)
            {
                AnimateOutNotification();
            }
            isNotificationVisible = false;
        }

        void AnimateInNotification()
        {
            NotificationPannel.IsVisible = true;

            var parentAnimation = new Animation();
            var slideTrackA = new Animation(
                (v) => NotificationPannel.TranslationY = v,
                -Application.Current.MainPage.Height, 0);
            // Opacity tops out at 0.99 rather than 1, and AnimateOutNotification fades from that
            // same value.
            var opacityTrackA = new Animation((v) => NotificationPannel.Opacity = v, 0, 0.99);

            parentAnimation.Add(0, 1, slideTrackA);
            parentAnimation.Add(0, 0.2, opacityTrackA);
            parentAnimation.Commit(this, "NotificationSlide", rate: 16, length: 500, easing: Easing.Linear);
        }

        /// <summary>
        /// Uses the name "NotificationSlide", so it replaces any running panel slide without
        /// touching the menu's "Slide" animation.
        /// </summary>
        void AnimateOutNotification()
        {
            var parentAnimation = new Animation();
            var slideTrackA = new Animation(
                (v) => NotificationPannel.TranslationY = v,
                0, -Application.Current.MainPage.Height);
            var opacityTrackA = new Animation((v) => NotificationPannel.Opacity = v, 0.99, 0);

            parentAnimation.Add(0, 1, slideTrackA);
            parentAnimation.Add(0, 0.2, opacityTrackA);
            parentAnimation.Commit(this, "NotificationSlide", rate: 16, length: 500, easing: Easing.Linear);
        }
    }
}
