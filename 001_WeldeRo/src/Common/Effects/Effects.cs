/*
 * Attached bindable properties that carry shadow and tint settings for views. These classes only
 * store the values, through the static Get and Set pairs that XAML uses for attached properties,
 * and a platform effect reads them to draw. The values can be set on any BindableObject. Nothing
 * here applies them or checks their range.
 */
using Xamarin.Forms;

namespace WeldeRo.Common.Effects
{
    /// <summary>
    /// Attached shadow settings that the platform's effect draws.
    /// </summary>
    public static class ShadowEffect
    {
        /// <summary>
        /// The defaults are no shadow with zero radius and offsets, so only views that set
        /// HasShadow to true carry a shadow setting.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty = BindableProperty.CreateAttached("HasShadow", typeof(bool), typeof(ShadowEffect), false);
        /// <summary>
        /// No bounds are enforced on these doubles; negative values are stored as given.
        /// </summary>
        public static readonly BindableProperty RadiusProperty = BindableProperty.CreateAttached("Radius", typeof(double), typeof(ShadowEffect), 0.0);
        public static readonly BindableProperty DistanceXProperty = BindableProperty.CreateAttached("DistanceX", typeof(double), typeof(ShadowEffect), 0.0);
        public static readonly BindableProperty DistanceYProperty = BindableProperty.CreateAttached("DistanceY", typeof(double), typeof(ShadowEffect), 0.0);

        /// <summary>
        /// Each getter casts the stored value to the type its property was created with.
        /// </summary>
        public static bool GetHasShadow(BindableObject view) => (bool)view.GetValue(HasShadowProperty);
        public static void SetHasShadow(BindableObject view, bool value) => view.SetValue(HasShadowProperty, value);
        public static double GetRadius(BindableObject view) => (double)view.GetValue(RadiusProperty);
        public static void SetRadius(BindableObject view, double value) => view.SetValue(RadiusProperty, value);
        public static double GetDistanceX(BindableObject view) => (double)view.GetValue(DistanceXProperty);
        public static void SetDistanceX(BindableObject view, double value) => view.SetValue(DistanceXProperty, value);
        public static double GetDistanceY(BindableObject view) => (double)view.GetValue(DistanceYProperty);
        public static void SetDistanceY(BindableObject view, double value) => view.SetValue(DistanceYProperty, value);
    }

    /// <summary>
    /// Attached tint colour that the platform's effect applies to an image.
    /// </summary>
    public static class TintImageEffect
    {
        /// <summary>
        /// Defaults to Color.Default, which a view keeps until SetTintColor is called on it.
        /// </summary>
        public static readonly BindableProperty TintColorProperty = BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(TintImageEffect), Color.Default);

        public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);
        public static void SetTintColor(BindableObject view, Color value) => view.SetValue(TintColorProperty, value);
    }
}
