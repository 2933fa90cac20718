using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JalriRen.Components.Converters
{
  /// <summary>
  /// Value converter that translates true to <see cref="Visibility.Collapsed" /> and false to <see cref="Visibility.Visible" />, and vice versa.
  /// </summary>
  [ValueConversion(typeof(bool), typeof(Visibility))]
  internal sealed class CollapsedConverter : IValueConverter
  {
    /// <summary>
    /// Converts a <see cref="bool"/> value to a <see cref="Visibility"/> value
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!(value is bool))
        return Visibility.Visible;

      return (bool) value ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Converts a <see cref="Visibility"/> value to a <see cref="bool"/> value
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!(value is Visibility))
        return false;

      return (Visibility) value == Visibility.Collapsed;
    }
  }
}
