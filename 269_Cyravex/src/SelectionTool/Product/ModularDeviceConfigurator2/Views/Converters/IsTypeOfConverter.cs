using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Converters;

/// <summary>
/// Checks if a value is a kind of a specific type.
/// </summary>
public class IsTypeOfConverter : IValueConverter
{
    /// <summary>
    /// Determines whether a value is a kind of a specific type
    /// </summary>
    /// <param name="value">Source data being passed to the target. Must not be <c>null</c></param>
    /// <param name="targetType">The type of binding target property. Ignored.</param>
    /// <param name="parameter">The converter parameter to use. Must not be <c>null</c> and must be form type of <see cref="Type"/></param>
    /// <param name="culture">The culture to use in the converter. Ignored</param>
    /// <returns><c>true</c> if the value is an instance of the given type; otherwise, <c>false</c>.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null value or parameter throws instead of returning false, so a binding that is still
        // unresolved fails here.
        ArgumentNullException.ThrowIfNull(value);
        ArgumentNullException.ThrowIfNull(parameter);

        // The parameter must be a Type object, usually given with x:Type; a type name as a string
        // is rejected.
        if (parameter is not Type type)
        {
            throw new Exception($"the given parameter '{nameof(parameter)}' is not form type of '{nameof(Type)}'");
        }

        // IsInstanceOfType also matches derived types and implemented interfaces, not only the
        // exact type.
        return type.IsInstanceOfType(value);
    }


    /// <summary>
    /// Not available: Converts a value.
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>The converted value.</returns>
    /// <exception cref="NotSupportedException">Unsupported method.</exception>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
