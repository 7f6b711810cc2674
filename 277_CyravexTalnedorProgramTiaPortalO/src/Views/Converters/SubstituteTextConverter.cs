/*
 * One-way binding converter that turns a product id into "id - text", with the text taken from the
 * product service in the current locale culture. For example, id "A1" with text "Motor" gives "A1
 * - Motor".
 */
using System;
using Cyravex.Base.Locale;
using System.Globalization;
using Cyravex.Business.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Converters
{
    internal class SubstituteTextConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values, null included, convert to null.
            string id = value as string;
            if (id == null)
                return null;
            string productText = GetProductText(id);
            return $"{id} - {productText}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

      
        private string GetProductText(string id)
        {
            // Both services are resolved from ServiceLocator.Current on every conversion, so the
            // culture current at that moment is used.
            var serviceLocator = ServiceLocator.Current;
            CultureInfo cultureInfo = serviceLocator.GetInstance<ILocaleAppComponent>().CurrentCulture;
            return serviceLocator.GetInstance<IBaseProductService>().GetIdText(id, cultureInfo, false);
        }
   
    }
}
