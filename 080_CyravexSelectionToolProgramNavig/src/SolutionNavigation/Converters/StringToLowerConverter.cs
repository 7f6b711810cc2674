/*
 * Binding converter that renders any non-null value as its ToString text in lowercase, using the
 * current culture because ToLower is called without arguments. Null stays null, and a shared
 * instance is offered through Instance.
 */
using System;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Converters
{
    internal class StringToLowerConverter : IValueConverter
    {
        #region Public Properties

        public static StringToLowerConverter Instance { get; } = new StringToLowerConverter();

        #endregion

        #region implemented abstract members of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A ToString that returns null also yields null.
            return value.ToString()?.ToLower();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
