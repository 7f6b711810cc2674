/*
 * Formats a Device for display in a one-way binding as its name followed by its type's id text in
 * the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Converters
{
    public class DescriptiveDeviceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var device = value as Device;

            // Any value that is not a Device, including null, yields null.
            if (device == null)
            {
                return null;
            }

            // Both services are resolved through the service locator on every conversion.
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IProductService>();

            if (productService == null || currentCulture == null)
            {
                // A missing product service or culture yields an empty string rather than null.
                return string.Empty;
            }

            var idText = productService.GetIdText(device.DeviceTypeId, currentCulture, false);
            
            // For example, a device named "Pump A" whose id text is "X1" becomes "Pump A (X1)".
            return device.Name + " (" + idText + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
