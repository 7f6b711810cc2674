using Siemens.Sizer.Significance;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using static System.Double;

namespace Desktop.Common.UI.Frontend.Converters;

/// <summary>
///  This converter can be used on signal value binding with numeric display formatting of 3 significant digits
/// </summary>
public class SignalValueConverter : MarkupExtension, IValueConverter
{
  #region  Methods

  #region Public Methods

  /// <inheritdoc />
  /// <summary>
  /// This method converts the double value to a string with relevant significant digit formatting
  /// </summary>
  /// <param name="value">The value, which is used  as input for the conversion</param>
  /// <param name="targetType"></param>
  /// <param name="parameter"></param>
  /// <param name="culture">The culture information</param>
  /// <returns>The formatted value</returns>
  public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
  {
    // Any value that is not a boxed double, including null, an int or a float, is formatted as
    // zero.
    var (rounded, sigDigits) = Siemens.Sizer.Significance.Significance.RoundToSigDigits(value is double doubleValue? doubleValue: 0, 3);
    // The digit count returned by RoundToSigDigits picks the fixed-point decimals, so the string
    // shows exactly the rounded precision.
    var formatString = $"F{sigDigits}";
    // The binding culture picks the decimal separator, so the same value can display as "1.23" or
    // "1,23".
    return rounded.ToString(formatString, culture);
  }

  /// <inheritdoc />
  /// <summary>
  /// This method parses a string back to a double value; since this converter is mainly for display purpose
  /// it does nothing if the value cannot be parsed.
  /// </summary>
  /// <param name="value"></param>
  /// <param name="targetType"></param>
  /// <param name="parameter"></param>
  /// <param name="culture">The culture information</param>
  /// <returns></returns>
  public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
  {
    // TryParse here uses the culture argument, so separators match those used in Convert.
    if (value is String inputString && TryParse(inputString, NumberStyles.Float | NumberStyles.AllowThousands, culture, out var result)) { return result; }
    return Binding.DoNothing;
  }

  #endregion

  #region Private Methods

  /// <inheritdoc />
  /// <summary>
  /// Returns this converter instance.
  /// </summary>
  /// <param name="serviceProvider"></param>
  /// <returns></returns>
  public override Object ProvideValue(IServiceProvider serviceProvider) { return this; }

  #endregion

  #endregion
}
