using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Converters
{
    /// <summary>
    /// Passes the bound value through unchanged.
    /// </summary>
    internal class GroupCommandCollectionConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns the value unchanged
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The type to convert it to</param>
        /// <param name="parameter">The parameters</param>
        /// <param name="culture">The cultue</param>
        /// <returns>The unchanged value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound command collection is handed on as it is, so the binding can pass through
            // this converter without changing the value.
            return value;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back is never used for this collection.
            throw new NotImplementedException();
        }

        #endregion
    }
}
