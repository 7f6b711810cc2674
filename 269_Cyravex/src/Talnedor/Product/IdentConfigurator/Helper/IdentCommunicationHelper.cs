/*
 * Works out how identification devices connect and how many readers or IO-Link devices a
 * communication module can serve. It does this by reading article properties through the product
 * service and following connections in the solution graph. The reader lookup first finds the
 * device on the far side of an incoming "IdentCommunication" connection and then picks a reader
 * article among its children. The capacity methods fall back to catalogue counts whenever
 * address-space data is missing.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Extensions;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper
{
	public static class IdentCommunicationHelper
	{
		private const int MaxIoLinkDeviceCount = 4;

		/// <summary>
		/// Only the first incoming connection of type "IdentCommunication" is followed; any others
		/// are ignored.
		/// </summary>
		public static Device? GetConnectedDevice(ISolutionGraph globalSolutionGraph, IProductService productService, Device currentDevice)
		{
			var connection = globalSolutionGraph.GetDirectIncomingConnections(currentDevice, conn => conn.ConnectionType == "IdentCommunication").FirstOrDefault();
			return connection == null ? null : globalSolutionGraph.GetIdentifiable<Device>(connection.Source.Id);
		}

		/// <summary>
		/// The count is the module's address space divided by one device's input size, capped at
		/// the port count. For example, with 256 input bits, 128 output bits, a device input of 32
		/// bits and 8 ports, the lower space of 128 gives 128 / 32 = 4, which is at most 8, so the
		/// result is 4.
		/// </summary>
		public static int GetMaxIoLinkDevicesCount(IProductService productService, string communicationModuleMlfb, string ioLinkMlfb)
		{
			var maxPortCount = productService.GetArticlePropertyValue(communicationModuleMlfb, "NumberOfPorts").AsUnit(Unit.Number);
			var ioLinkDeviceInputSize = productService.GetArticlePropertyValue(ioLinkMlfb, "AdressSpaceInput").AsUnit(Unit.Bit);
			var availableInputBits  = productService.GetArticlePropertyValue(communicationModuleMlfb, "InputPerModule").AsUnit(Unit.Bit);
			var availableOutputBits = productService.GetArticlePropertyValue(communicationModuleMlfb, "OutputPerModule").AsUnit(Unit.Bit);

			// Falls back to "MaxReaderCount" when the module has no address data or the device
			// input size is zero, which also avoids dividing by zero.
			if ((availableInputBits.IsNull && availableOutputBits.IsNull) || (ioLinkDeviceInputSize.AsInt() == 0))
			{
				return productService.GetArticlePropertyValue(communicationModuleMlfb, "MaxReaderCount").AsInt();
			}

			var communicationModuleAddressSpace = PickLowerUnlessNull(availableInputBits, availableOutputBits);
			// A missing quotient becomes 0, and fractional results are rounded down to whole
			// devices.
			return (communicationModuleAddressSpace / ioLinkDeviceInputSize <= maxPortCount ? communicationModuleAddressSpace / ioLinkDeviceInputSize : maxPortCount).DefaultIfNull(0.As(Unit.Number)).RoundDown(Unit.Number).AsInt();
		}

		/// <summary>
		/// The smaller of the two values, where a missing value never wins. If both are missing,
		/// the result is the missing second value.
		/// </summary>
		private static ValueWithUnit PickLowerUnlessNull(ValueWithUnit first, ValueWithUnit second)
		{
			if (first.IsNull)
			{
				return second;
			}

			if (second.IsNull)
			{
				return first;
			}

			return (first <= second ? first : second);
		}

		public static int GetMaxReaderCount(IProductService productService, string communicationModuleMlfb, string readerMlfb)
		{
			var isRf600Reader = IsRf600ReaderMlfb(productService, readerMlfb);
			return GetMaxReaderCount(productService, communicationModuleMlfb, isRf600Reader);
		}

		/// <summary>
		/// RF600 readers use their own catalogue limit. A module with no limit set counts as
		/// supporting one reader.
		/// </summary>
		public static int GetMaxReaderCount(IProductService productService, string communicationModuleMlfb, bool isReaderRf600)
		{
			if (isReaderRf600)
			{
				return productService.GetArticlePropertyValue(communicationModuleMlfb, "MaxReaderCountRf600").DefaultIfNull(1.As(Unit.Number)).AsInt();
			}

			return productService.GetArticlePropertyValue(communicationModuleMlfb, "MaxReaderCount").DefaultIfNull(1.As(Unit.Number)).AsInt();
		}

		/// <summary>
		/// Returns null when no device is connected or when that device has no child article in the
		/// "Reader" group.
		/// </summary>
		public static string? GetReaderMlfb(ISolutionGraph globalSolutionGraph, IProductService productService, Device currentDevice)
		{
			var connectedDevice = GetConnectedDevice(globalSolutionGraph, productService, currentDevice);
			if (connectedDevice == null)
			{
				return null;
			}

			var connectedReader = globalSolutionGraph.GetChildren<Article>(connectedDevice).FirstOrDefault(article => IsReader(productService, article));
			var mlfb = connectedReader?.Mlfb;
			return mlfb;
		}

		private static bool IsReader(IProductService productService, Article article)
		{
			return productService.IsMemberOfArticleGroup(article.Mlfb, "Reader");
		}

		public static bool IsRf600ReaderMlfb(IProductService productService, string readerMlfb)
		{
			return productService.IsMemberOfArticleGroup(readerMlfb, "ReaderRf600");
		}
	}
}
