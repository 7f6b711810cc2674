using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Converter
{
    /// <summary>
    /// Converts invariant values (e.g. # or .)
    /// to user-friendly values or {0}#{1} or {0},{1}
    /// </summary>
    public class InvariantToCurrentCultureConverter : IValueConverter
    {
        /// <summary>
        /// Resolved once per process from the service locator; the locator must be set up before
        /// this type is first used.
        /// </summary>
        private static readonly ILocaleAppComponent LocaleAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        /// <summary>
        /// Converts the value from an invariant representation to a user-friendly converter
        /// </summary>
        /// <param name="value">The passed value</param>
        /// <param name="targetType">target type (not user for conversion inside this method)</param>
        /// <param name="parameter">Further parameters (not used for conversion inside this method)</param>
        /// <param name="culture">Information about the culture of the calling object (not used for conversion inside this method)</param>
        /// <returns>The converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through so empty bindings show nothing instead of throwing.
            if (value == null)
            {
                return null;
            }

            // The input must be a string in invariant form, read as meters; a non-string value
            // throws on the cast. The result follows the application's culture, not the culture
            // argument, so a decimal point may be shown as a comma.
            return ValueWithUnit.Create((string) value, Unit.Meter, CultureInfo.InvariantCulture)
                .AsDisplayValue(LocaleAppComponent.CurrentCulture, false);
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value">The passed value</param>
        /// <param name="targetType">target type (not user for conversion inside this method)</param>
        /// <param name="parameter">Further parameters (not used for conversion inside this method)</param>
        /// <param name="culture">Information about the culture of the calling object (not used for conversion inside this method)</param>
        /// <returns>Always null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: edits in the view never flow back to the source.
            return null;
        }
    }
}
