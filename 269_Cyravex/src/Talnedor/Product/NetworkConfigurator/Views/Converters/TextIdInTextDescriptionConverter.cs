/*
 * Binding converter that replaces a string identifier with its product description from
 * IProductService. The culture comes from ILocaleAppComponent through the service locator, not
 * from the binding's culture argument, and conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Base.Locale;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Converters
{
    public class TextIdInTextDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// Resolves both services on every call, so ServiceLocator.Current must be set up before
        /// the first conversion.
        /// </summary>
        private static string GetDescription(string mlfb)
        {
            var serviceLocator = ServiceLocator.Current;
            var cultureInfo = serviceLocator.GetInstance<ILocaleAppComponent>().CurrentCulture;
            return serviceLocator.GetInstance<IProductService>().GetDescription(mlfb, cultureInfo, null);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mlfb = value as string;
            if (mlfb == null)
            {
                return string.Empty;
            }
            var detail = GetDescription(mlfb);
            // An identifier that comes back unchanged as its own description yields an empty
            // string, while a null or empty description is returned as it is.
            if (!string.IsNullOrEmpty(detail) && mlfb.Equals(detail))
            {
                return string.Empty;
            }
            return detail;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
