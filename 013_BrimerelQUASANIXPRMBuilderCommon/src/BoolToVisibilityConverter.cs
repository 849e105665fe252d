/*
 * Maps a bound boolean to WPF Visibility, with true giving Visible and false giving Collapsed. As
 * a markup extension that returns itself, it can be used inline in XAML without declaring a
 * resource.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    /// <summary>
    /// Converts booleans to Visibility where true is Visible
    /// </summary>
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws on a null or non-boolean value instead of falling back to a
            // visibility.
            return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
