/*
 * Tells a binding whether a hardware catalog item type is drawn with an SVG icon. Only
 * GoToSignalConverter and GoToTim yield true; any other value, including null or a value of a
 * different type, yields false. The conversion is one-way, and ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Views.Converters
{
    public class IsSvgIconTypeConverter : IValueConverter
    {
        private static IEnumerable<Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog.HardwareCatalogItemTypes> SvgIconTypes
        {
            // A new collection is built on every read; adding a type here extends the SVG set.
            get { return [
                Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog.HardwareCatalogItemTypes.GoToSignalConverter,
                Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog.HardwareCatalogItemTypes.GoToTim]; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return
                value is Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog.HardwareCatalogItemTypes s
                && SvgIconTypes.Contains(s);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
