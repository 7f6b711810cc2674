/*
 * Filters and picks mlfb strings for the plant configurator by querying article data through
 * ServiceWrapper. The Filter methods narrow a sequence of mlfbs by address space, failsafe
 * capability or network type. GetMlfb picks one software controller mlfb that matches the delivery
 * type, failsafe flag and CPU type chosen in the model graph. GetAvailableDeliveryTypes reuses
 * GetMlfb to keep only the delivery type keys that resolve to some article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
	internal static class MlfbHelper
	{
		/// <summary>
		/// Article property name whose value GetMlfb compares against the delivery type text.
		/// </summary>
		private const string DeliveryTypeKey = "DeliveryType";

		/// <summary>
		/// The result is lazy: the service is queried for each mlfb when the result is enumerated,
		/// and again on every re-enumeration. An mlfb is kept when the required space plus the
		/// CPU's own space does not exceed the maximum for both input and output, so reaching the
		/// maximum exactly still passes. For example, required input 100 plus CPU input 20 against
		/// a maximum of 120 gives 120, which is not above 120, so the mlfb is kept if the output
		/// also fits.
		/// </summary>
		public static IEnumerable<string> FilterByAddressSpace( ServiceWrapper service, IEnumerable<string> mlfbs, string deviceType, AddressSpacePair requiredAddressSpace )
		{
			foreach ( string mlfb in mlfbs )
			{
				ValueWithUnit maxInput = DatabasePropertiesHelper.GetMaxAddressSpaceInputByte( service, deviceType, mlfb );
				ValueWithUnit maxOutput = DatabasePropertiesHelper.GetMaxAddressSpaceOutputByte( service, deviceType, mlfb );
				AddressSpacePair cpuAddressSpace = GetAddressSpaceCpu( service, mlfb, deviceType );

				if ( !( requiredAddressSpace.Input + cpuAddressSpace.Input > maxInput )
					 && !( requiredAddressSpace.Output + cpuAddressSpace.Output > maxOutput ) )
				{
					yield return mlfb;
				}
			}
		}

		/// <summary>
		/// Keeps the mlfbs whose failsafe capability equals the flag, so passing false drops
		/// failsafe articles instead of keeping everything.
		/// </summary>
		public static IEnumerable<string> FilterByFailsafe( ServiceWrapper service, IEnumerable<string> mlfbs, bool shouldHaveFailsafe )
		{
			return mlfbs.Where( delegate ( string mlfb )
			{
				return shouldHaveFailsafe == service.IsFailsafe( mlfb );
			} );
		}

		public static IEnumerable<string> FilterByNetworkType( ServiceWrapper service, IEnumerable<string> mlfbs, string networkType )
		{
			return mlfbs.Where( delegate ( string mlfb )
			{
				return service.SupportsNetworkType( mlfb, networkType );
			} );
		}

		/// <summary>
		/// The CPU's own address space is the sum of its analog and digital parts, computed
		/// separately for input and output.
		/// </summary>
		private static AddressSpacePair GetAddressSpaceCpu( ServiceWrapper service, string mlfb, string deviceType )
		{
			var module = new Module( mlfb );
			ValueWithUnit analogInput = service.CalculateAddressSpaceAnalogInput( module, deviceType );
			ValueWithUnit analogOutput = service.CalculateAddressSpaceAnalogOutput( module, deviceType );
			ValueWithUnit digitalInput = service.CalculateAddressSpaceDigitalInput( module, deviceType );
			ValueWithUnit digitalOutput = service.CalculateAddressSpaceDigitalOutput( module, deviceType );

			return new AddressSpacePair( analogInput + digitalInput, analogOutput + digitalOutput );
		}

		/// <summary>
		/// A key is kept when GetMlfb finds a matching article for it. Min over no matches returns
		/// null, which IsNullOrWhiteSpace rejects. The result keeps the fixed order of the three
		/// keys.
		/// </summary>
		public static IEnumerable<string> GetAvailableDeliveryTypes( IGraph model, ServiceWrapper svcWrapper )
		{
			string[] possibleFeatures = new[] { "PlantConfigurator.CpuIm.DeliveryType.Download", "PlantConfigurator.CpuIm.DeliveryType.UpgradeDownload", "PlantConfigurator.CpuIm.DeliveryType.DVD" };
			var resultList = new List<string>();
			foreach ( string possibleFeature in possibleFeatures )
			{
				if ( string.IsNullOrWhiteSpace( GetMlfb( model, svcWrapper, possibleFeature ) ) ) continue;
				resultList.Add( possibleFeature );
			}
			return resultList;
		}

		public static IEnumerable<string> GetAvailableIms( IGraph model, ServiceWrapper service, string deviceType, string networkType )
		{
			IEnumerable<string> ims = service.GetArticleGroupMembers( deviceType, "Interfacemodule" );
			return FilterByNetworkType( service, ims, networkType );
		}

		/// <summary>
		/// Returns the same three controller ids, in either their Failsafe or their Standard form.
		/// </summary>
		public static IEnumerable<string> GetControllerTypes( bool isFailsafe )
		{
			return isFailsafe
				? new[] { "SoftwareController.S71507.Failsafe", "SoftwareController.S71508.Failsafe", "SoftwareController.S71508T.Failsafe" }
				: new[] { "SoftwareController.S71507.Standard", "SoftwareController.S71508.Standard", "SoftwareController.S71508T.Standard" };
		}

		/// <summary>
		/// deliveryType is a text key, resolved to display text before it is compared with each
		/// article's DeliveryType property. A matching article must also agree on failsafe
		/// capability and, ignoring case, on CPU type. Of the matches, the smallest by default
		/// string comparison is returned, or null when none match.
		/// </summary>
		public static string GetMlfb( IGraph model, ServiceWrapper svcWrapper, string deliveryType )
		{
			UserSelectionConfiguratorOptionalString typeOfSoftwareControllerOption = StructureHelper.GetTypeOfSoftwareControllerOption( model );
			string selectedCpuType = Constants.SoftwareController.CpuTypeMapping[typeOfSoftwareControllerOption.Value];
			string deviceType = typeOfSoftwareControllerOption["DeviceType"].ToString();
			string selectedDeliveryType = svcWrapper.TextAppComponent.GetText( deliveryType );
			bool isFailsafe = StructureHelper.GetFailsafeOption( model ).Value;

			return GetSoftwareControllers( deviceType, svcWrapper ).Where( delegate ( string mlfb )
			{
				return svcWrapper.ProductService.GetArticlePropertyValue( mlfb, DeliveryTypeKey ).AsString() == selectedDeliveryType //Filter by DeliveryType
					   && IsFailsafe( mlfb, svcWrapper ) == isFailsafe //Filter by Failsafe
					   && svcWrapper.ProductService.GetArticlePropertyValue( mlfb, "SoftwareControllerCpu" ).AsString().Equals( selectedCpuType, System.StringComparison.InvariantCultureIgnoreCase ); //Filter by type
			} ).Min();
		}

		/// <summary>
		/// Any device type other than the software controller gives an empty sequence, which makes
		/// GetMlfb return null.
		/// </summary>
		private static IEnumerable<string> GetSoftwareControllers( string deviceType, ServiceWrapper svcWrapper )
		{
			if ( deviceType != "S7_1500_Software_Controller" )
			{
				return new string[0];
			}
			return svcWrapper.GetArticleGroupMembers( deviceType, "SoftwareController" );
		}

		private static bool IsFailsafe( string mlfb, ServiceWrapper svcWrapper )
		{
			return svcWrapper.ProductService.GetArticlePropertyValue( mlfb, "IsFailsafe" ).AsBool();
		}
	}
}
