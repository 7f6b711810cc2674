/*
 * Produces millimetre text for a device's or rack's dimensions, but only for devices whose product
 * limits include the "Limits.DeviceDimension" setting; otherwise it returns an empty string. Each
 * method resolves the device family from the device type id, builds a DeviceType from it, and asks
 * the calculation service for that type to compute the value against the solution graph. The
 * result is converted to millimetres and formatted as "<value> mm".
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
	internal static class DeviceDimensionHelper
	{
		/// <summary>
		/// Gate used by every text method. It returns false for a null device, for null limits, or
		/// when no limit has the name "Limits.DeviceDimension".
		/// </summary>
		public static bool CanShowDeviceDimension(Device device)
		{
			if (null == device)
			{
				return false;
			}

			var deviceFamily = ServiceHelper.ProductService.GetDeviceFamily(device.DeviceTypeId);
			var deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
			var limits = ServiceHelper.ProductService.GetLimits(deviceFamily, deviceType);

			if (limits == null)
			{
				return false;
			}

			return limits.Any(item => item.SettingName == "Limits.DeviceDimension");
		}

		public static string GetHeightText(Rack rack)
		{
			if (null == rack)
			{
				return string.Empty;
			}
			// The rack is mapped to its device through the solution graph. A rack without a device
			// yields an empty string rather than an exception.
			var device = ServiceHelper.SolutionGraph.GetDevice(rack);
			if (null == device || !CanShowDeviceDimension(device))
			{
				return string.Empty;
			}

			var deviceFamily = ServiceHelper.ProductService.GetDeviceFamily(device.DeviceTypeId);
			var deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
			var modulesHeightInMm = ServiceHelper.CalculationServiceLocator.GetCalculationService(deviceType, ServiceHelper.ProductService).CalculateModulesHeight(rack, ServiceHelper.SolutionGraph);
			// The double is formatted with the current culture, so 1234.5 becomes "1234.5 mm" or
			// "1234,5 mm" depending on locale.
			var revalue = modulesHeightInMm.AsUnit(Unit.MilliMeter).AsDouble();
			return $"{revalue} mm";
		}

		/// <summary>
		/// The limit name is handed unchanged to CalculateValueWithUnit, so the caller chooses
		/// which dimension of the device is shown.
		/// </summary>
		public static string GetText(string limitName, Device device)
		{
			if (null == device || !CanShowDeviceDimension(device))
			{
				return string.Empty;
			}
			var deviceFamily = ServiceHelper.ProductService.GetDeviceFamily(device.DeviceTypeId);
			var deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
			var deviceDimension = ServiceHelper.CalculationServiceLocator.GetCalculationService(deviceType, ServiceHelper.ProductService)
				.CalculateValueWithUnit(limitName, device, ServiceHelper.SolutionGraph);
			var revalue = deviceDimension.AsUnit(Unit.MilliMeter).AsDouble();
			return $"{revalue} mm";
		}

		public static string GetWidthText(Rack rack)
		{
			if (null == rack)
			{
				return string.Empty;
			}

			var device = ServiceHelper.SolutionGraph.GetDevice(rack);
			if (null == device || !CanShowDeviceDimension(device))
			{
				return string.Empty;
			}

			var deviceFamily = ServiceHelper.ProductService.GetDeviceFamily(device.DeviceTypeId);
			var deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
			// Mirrors GetHeightText but asks for the modules' total width.
			var modulesWidthInMm = ServiceHelper.CalculationServiceLocator.GetCalculationService(deviceType, ServiceHelper.ProductService).CalculateModulesWidth(rack, ServiceHelper.SolutionGraph);
			var revalue = modulesWidthInMm.AsUnit(Unit.MilliMeter).AsDouble();
			return $"{revalue} mm";
		}
	}
}
