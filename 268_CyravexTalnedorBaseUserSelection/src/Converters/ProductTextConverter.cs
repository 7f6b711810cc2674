/*
 * Shows the localized product text for an id string, using the application's current culture and
 * the base product service taken from the service locator.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.Services;
using Cyravex.ServiceLocation;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class ProductTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-string values give an empty string. An empty string is not filtered and
            // goes to GetIdText as it is.
            if (value is not string idString)
            {
                return string.Empty;
            }

            var serviceLocator = ServiceLocator.Current;
            var cultureToConvert = serviceLocator.GetInstance<ILocaleAppComponent>().CurrentCulture;
            return serviceLocator.GetInstance<IBaseProductService>().GetIdText(idString, cultureToConvert);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
