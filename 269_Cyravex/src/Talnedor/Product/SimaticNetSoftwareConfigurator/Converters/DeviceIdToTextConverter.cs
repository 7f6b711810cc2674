/*
 * Turns a device id into display text of the form "device name (short product text)" for a
 * binding. The services are resolved from the service locator on each call. The product text uses
 * the application's current locale culture, not the binding culture argument.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	using Cyravex.Base.Locale;
	using Cyravex.Business.SelectionTool.Model;
	using Cyravex.Business.SelectionTool.Services;
	using Cyravex.ServiceLocation;

	public class DeviceIdToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var deviceId = value as string;
			if (string.IsNullOrEmpty(deviceId))
			{
				// A null, empty or non-string value gives empty text without touching any
				// services.
				return string.Empty;
			}

			var cultureInfo = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
			var productService = ServiceLocator.Current.GetInstance<IProductService>();

			var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

			var device = solutionGraph.GetIdentifiable<Device>(deviceId);

			if (device != null)
			{
				return $"{device.Name} ({productService.GetTextShort(device.ProductType, cultureInfo)})";
			}

			// An id that has no Device in the solution graph also gives empty text.
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw (new NotSupportedException());
		}
	}
}
