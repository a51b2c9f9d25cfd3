/*
 * Runs a grid holding a side menu and a notification panel, each opened and closed by taps. A
 * private flag per panel records whether it is open. Tap handlers read the flag to choose the in
 * or out animation, then update it. The menu slides horizontally across one page width and the
 * panel vertically across one page height, both over 500 ms. Page size is read from
 * Application.Current.MainPage each time an animation is built, so a main page must exist by then.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WeldeRo.Common.Converters;

namespace WeldeRo.Templates
{
	public partial class HamburgerTemplate : Grid
	{
		bool _ishamburgerVisible;
		bool _isNotificationVisible;

		/// <summary>
		/// The setter raises a change only when the value differs, so setting the same value again
		/// is silent.
		/// </summary>
		bool ishamburgerVisible
		{
			get => _ishamburgerVisible;

			set
			{
				if (_ishamburgerVisible == value)
					return;

				_ishamburgerVisible = value;
				OnPropertyChanged();
			}
		}

		bool isNotificationVisible
		{
			get => _isNotificationVisible;

			set
			{
				if (_isNotificationVisible == value)
					return;

				_isNotificationVisible = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Both panels start hidden with flags false, so the first tap on either takes the opening
		/// branch.
		/// </summary>
		public HamburgerTemplate()
		{
			InitializeComponent();
			hamburger.IsVisible = false;
			ishamburgerVisible = false;
			NotificationPannel.IsVisible = false;
			isNotificationVisible = false;
		}

		void BurgerButton_Clicked(object sender, EventArgs e)
		{
			if (!ishamburgerVisible)
			{
				AnimateInHamburger();
			}
			else
				AnimateOutHamburger();

			// The flag flips just after the animation starts, so it holds the state the menu is
			// heading to, even mid-slide.
			ishamburgerVisible = !ishamburgerVisible;
		}

		void TappedOutsideHamburger(object sender, EventArgs e)
		{
			if (ishamburgerVisible)
				AnimateOutHamburger();

			// A tap while the menu is already closed leaves it closed.
			ishamburgerVisible = false;
		}

		void AnimateInHamburger()
		{
			hamburger.IsVisible = true;

			var animation = new Animation();
			Animation animationTransX = new Animation(v1 => hamburger.TranslationX = v1,
								 -Application.Current.MainPage.Width, 0);
			Animation animationOpacity = new Animation(v => hamburger.Opacity = v, 0, 1);


			animation.Add(0, 1, animationTransX);
			// The fade covers the first 0.2 of the run, so with a 500 ms length opacity is done at
			// 100 ms while the slide goes on to 500 ms.
			animation.Add(0, 0.2, animationOpacity);

			// The menu's slides share the handle "Slide" on this element, so starting one replaces
			// the other still running; the notification panel's have a handle of their own.
			animation.Commit(this, "Slide", 16, 500, Easing.Linear);
		}

		void AnimateOutHamburger()
		{
			var animation = new Animation();
			// IsVisible is left true, so a closed menu sits one page width off the left edge at
			// opacity 0.
			Animation animationTransX = new Animation(v1 => hamburger.TranslationX = v1,
								0, -Application.Current.MainPage.Width);
			Animation animationOpacity = new Animation(v => hamburger.Opacity = v, 1, 0);

			animation.Add(0, 1, animationTransX);
			animation.Add(0, 0.2, animationOpacity);

			animation.Commit(this, "Slide",
							16, 500, Easing.Linear);
		}

		void NotificationButton_Tapped(object sender, System.EventArgs e)
		{
			if(!isNotificationVisible)
			{
				if(!isNotificationVisible)
				{
					// Opening the panel hides the menu at once, without animating it, and clears
					// its flag so the next burger tap opens it.
					ishamburgerVisible = false;
					hamburger.IsVisible = ishamburgerVisible;
					AnimateInNotification();
				}
				AnimateInNotification();
			}
			else
				AnimateOutNotification();


			isNotificationVisible = !isNotificationVisible;
		}

		void Close_NotificationPannel(object sender, System.EventArgs e)
		{
			if (isNotificationVisible)
				AnimateOutNotification();
			isNotificationVisible = false;
		}

		async void Close_NotificationPannelFromClearButton(object sender, System.EventArgs e)
		{
			
            // The flag is checked after the 500 ms wait, so a panel closed in the meantime is not
            // animated again.
            await Task.Delay(500);
			if (isNotificationVisible)
				AnimateOutNotification();
			isNotificationVisible = false;
		}

		void AnimateInNotification()
		{
			NotificationPannel.IsVisible = true;
			var animation = new Animation();
			Animation animationTransX = new Animation(v1 => NotificationPannel.TranslationY = v1,
													  -Application.Current.MainPage.Height, 0);
			// The panel fades to 0.99, and the out animation starts from that same value.
			Animation animationOpacity = new Animation(v => NotificationPannel.Opacity = v, 0, 0.99);


			animation.Add(0, 1, animationTransX);
			animation.Add(0, 0.2, animationOpacity);

			animation.Commit(this, "NotificationSlide", 16, 500, Easing.Linear);
		}

		void AnimateOutNotification()
		{
			var animation = new Animation();
			Animation animationTransX = new Animation(v1 => NotificationPannel.TranslationY = v1, 0, -Application.Current.MainPage.Height);
			Animation animationOpacity = new Animation(v => NotificationPannel.Opacity = v, 0.99, 0);
			animation.Add(0, 1, animationTransX);
			animation.Add(0, 0.2, animationOpacity);


			animation.Commit(this, "NotificationSlide", 16, 500, Easing.Linear);
		}
	}
}
