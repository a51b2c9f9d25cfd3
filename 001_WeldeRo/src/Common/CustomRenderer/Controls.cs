/*
 * Adds bindable HasBorder and Placeholder properties to Picker and DatePicker. These properties
 * only store values through BindableProperty, so XAML, styles and bindings can set them, and
 * platform renderers read them to draw the control.
 */
using Xamarin.Forms;

namespace WeldeRo.Common.CustomRenderer
{
    /// <summary>
    /// A Picker whose platform renderer can drop the border and show a placeholder.
    /// </summary>
    public class PickerCtrl : Picker
    {
        /// <summary>
        /// HasBorder defaults to true, so a picker keeps its border unless it is set to false;
        /// Placeholder has no default and is null until set.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(PickerCtrl), true);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(PickerCtrl));

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }
    }

    /// <summary>
    /// A DatePicker whose platform renderer can drop the border and show a placeholder.
    /// </summary>
    public class DatePickerCtrl : DatePicker
    {
        /// <summary>
        /// Same properties and defaults as PickerCtrl, but registered with DatePickerCtrl as their
        /// declaring type.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(DatePickerCtrl), true);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(DatePickerCtrl));

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }
    }
}
