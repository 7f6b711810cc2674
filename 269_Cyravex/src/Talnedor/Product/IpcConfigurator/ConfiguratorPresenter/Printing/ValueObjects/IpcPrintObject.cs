/*
 * Holds the device and configuration values that the PDF export fills in for printing: device
 * image bytes, price, type, Mlfb and warranty texts, and the grouped option table. Most values
 * come with a matching caption property.
 */
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects
{
	internal class IpcPrintObject : PrintObjectWithSiemensHeader
	{
		public byte[] DeviceImage { get; set; }

		public string DevicePrice { get; set; }

		public string DevicePriceText { get; set; }

		public string DeviceType { get; set; }

		/// <summary>
		/// Holds the grouped option rows together with their column captions.
		/// </summary>
		public IpcConfigurationPrintObject IpcConfigurationPrintObject { get; set; }

		public string EditIpcPrice { get; set; }

		public string EditIpcPriceText { get; set; }

		public string Mlfb	{ get; set; }

		public string  MlfbText { get; set; }
		
		public string WarrentyHeaderText { get; set; }

		public string WarrentyText { get; set; }
    }
}
