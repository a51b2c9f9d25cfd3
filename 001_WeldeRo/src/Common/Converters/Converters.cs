/*
 * Value converters for XAML bindings, each turning a bound value into a colour, image, flag or
 * text for a view. Each Convert casts its value directly, so a null or wrongly typed value throws
 * instead of giving a default. Where a parameter string is compared, any other parameter,
 * including null, takes the last branch. Colours looked up in Application.Current.Resources need
 * those keys in the app's resources. All but InverseBooleanConverter throw on ConvertBack, so they
 * suit one-way bindings only.
 */
using System;
using System.Globalization;
using WeldeRo.Functions.Roster.PageModels;
using Xamarin.Forms;

namespace WeldeRo.Common.Converters
{
    /// <summary>
    /// Negates a bool in both directions, so a two-way binding stays consistent: a bound true shows
    /// as false, and a view's false writes back true.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }

    /// <summary>
    /// A page or tile name gives its bundled icon, e.g. "My Team" gives MyTeam.png.
    /// </summary>
    public class BundledImageValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is turned to text with ToString, every space is removed and ".png" is
            // added; a null value gives no image instead of a file lookup.
            return value == null ? null : ImageSource.FromFile(value.ToString().Replace(" ", string.Empty) + ".png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// With "notification", an unread card is marked in the theme colour; otherwise a selected
    /// roster is marked red.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that isn't the string "notification", or is null, takes the roster
            // branch below.
            if ((parameter as string) == "notification")
            {
                // True means the card was read and gives light grey; false gives the theme colour
                // resource.
                return (bool)value ? Color.LightGray : Application.Current.Resources["MainThemeColor"];
            }
            // True gives the BrickRed resource and false the MainThemeColor resource, both read
            // from the app's resources on each call.
            return (bool)value ? Application.Current.Resources["BrickRed"] : Application.Current.Resources["MainThemeColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class CheckboxBoolImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile((bool)value ? "Checkbox_Checked.png" : "Checkbox_Unchecked.png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A selected calendar day: the theme colour as background, or with "datetext" white text.
    /// </summary>
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((parameter as string) == "datetext")
            {
                // A selected day's text is white over the theme colour; otherwise it is black on
                // white.
                return (bool)value ? Color.White : Color.Black;
            }
            return (bool)value ? Application.Current.Resources["MainThemeColor"] : Color.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class StrinToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Null, a non-string value and the empty string give false; any other string, even one of
        /// only spaces, gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A disabled day's colours by its type; the parameter names the colour: backgroundcolor,
    /// bordercolor or textcolor.
    /// </summary>
    public class DateTypeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any day type other than Weekend is coloured as a normal day.
            var isWeekend = (DateTypeEnum)value == DateTypeEnum.Weekend;
            switch (parameter as string)
            {
                case "backgroundcolor":
                    return isWeekend ? Application.Current.Resources["LightGrey"] : Color.White;
                case "bordercolor":
                    // The border is the same light grey for every day type.
                    return Color.LightGray;
                default:
                    // Reached for "textcolor" and also for any other or missing parameter.
                    return isWeekend ? Color.Gray : Color.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class BoolToStringConverter : IValueConverter
    {
        /// <summary>
        /// The words are fixed English, not taken from resources or from the culture argument.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (bool)value ? "Yes" : "No";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A roster date as the availability list shows it, e.g. "Monday, 14 Dec 2026".
    /// </summary>
    public class DateTimeConverter : IValueConverter
    {
        /// <summary>
        /// InvariantCulture is used instead of the culture argument, so day and month names stay
        /// English whatever the device language; "dd" pads the day to two digits, so day 3 shows as
        /// "03".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ((DateTime)value).ToString("dddd, dd MMM yyyy", CultureInfo.InvariantCulture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
