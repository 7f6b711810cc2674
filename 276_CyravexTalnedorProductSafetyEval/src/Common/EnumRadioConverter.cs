/*
 * Binds an enum property to a group of radio buttons, each button carrying its enum member as the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common
{
    /// <summary>
    /// <see cref="IValueConverter"/> for enums that have radio buttons bound to them.
    /// </summary>
    internal class EnumRadioConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the button whose parameter equals the current value is checked; the others get
            // DoNothing, so their state is left to the radio group.
            if (Equals(value, parameter))
            {
                return true;
            }

            return Binding.DoNothing;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unchecked button returns DoNothing, so only the newly checked button writes its
            // parameter back.
            if (value is bool && (bool) value)
            {
                return parameter;
            }

            return Binding.DoNothing;
        }
    }
}
