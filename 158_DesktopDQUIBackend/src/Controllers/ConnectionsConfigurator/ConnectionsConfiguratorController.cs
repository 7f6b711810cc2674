/*
 * Turns a finished cable selection into the products to order and exposes a static cable length
 * check. Products are listed in a fixed order: basic cable, cabinet wall crossing accessories,
 * first extension items, then second extension items. Every order number is hyphenated with
 * ArticleWithQuantity.AddHyphens before DriveCliqResultProductFactory builds the product.
 * Accessory order numbers come from a type-to-number map built once in the constructor.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Models;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices;

namespace Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;

public sealed class ConnectionsConfiguratorController : IController
{
	private readonly DriveCliqResultProductFactory _resultProductFactory;
	private readonly Dictionary<DriveCliqAccessoryType, string> _accessoryOrderNumbers;

	public ConnectionsConfiguratorController(
		ISS_GetImageId getImageIdService,
		IEnumerable<DriveCliqAccessory> accessories)
	{
		_resultProductFactory = new DriveCliqResultProductFactory(getImageIdService);

		// A null accessory list gives an empty map, so any later accessory lookup throws.
		// ToDictionary throws if two accessories share a type.
		_accessoryOrderNumbers = accessories?.ToDictionary(x => x.Type, x => x.OrderNumber) ?? new Dictionary<DriveCliqAccessoryType, string>();
	}

	public void Initialize()
	{
	}

	public void Deinitialize()
	{
	}

	/// <summary>
	/// A stateless pass-through: all lengths, trailable flags and the connector configuration go to
	/// DriveCliqLengthCheck, and its result is returned unchanged.
	/// </summary>
	public static DriveCliqLengthCheckResult GetLengthCheckResult(double basicCableLength, bool isBasicTrailable, double firstExtensionLength, bool isFirstExtensionTrailable, double secondExtensionLength, bool isSecondExtensionTrailable, CableConnectorsConfiguration connectorsConfiguration)
	{
		var lengthCheck = new DriveCliqLengthCheck(basicCableLength, isBasicTrailable, firstExtensionLength, isFirstExtensionTrailable, secondExtensionLength, isSecondExtensionTrailable, connectorsConfiguration);

		var result = lengthCheck.CheckLength();

		return result;
	}

	public IReadOnlyList<DriveCliqResultProduct> CreateResultProducts(CableSelectionData cableSelectionData)
	{
		// Without a connector configuration none of the helpers can decide which parts apply, so
		// an empty list is returned.
		if (cableSelectionData == null || cableSelectionData.ConnectorsConfiguration == null)
		{
			return Array.Empty<DriveCliqResultProduct>();
		}

		// Each helper is an iterator, so its products are built, and accessory lookups may throw,
		// only when AddRange enumerates it.
		var basicCableProducts = CreateBasicCableProducts(cableSelectionData);
		var cabinetWallCrossingProducts = CreateCabinetWallCrossingProducts(cableSelectionData);
		var firstExtCableProducts = CreateFirstExtCableProducts(cableSelectionData);
		var secondExtCableProducts = CreateSecondExtCableProducts(cableSelectionData);

		var result = new List<DriveCliqResultProduct>();

		result.AddRange(basicCableProducts);
		result.AddRange(cabinetWallCrossingProducts);
		result.AddRange(firstExtCableProducts);
		result.AddRange(secondExtCableProducts);

		return result;
	}

	private IEnumerable<DriveCliqResultProduct> CreateBasicCableProducts(CableSelectionData cableSelectionData)
	{
		// A bundled basic cable adds no product of its own, and neither does a missing order
		// number.
		if (cableSelectionData.BasicCableOrderNumber != null && !cableSelectionData.IsBasicCableBundled)
		{
			var articleNumber = ArticleWithQuantity.AddHyphens(cableSelectionData.BasicCableOrderNumber);
			yield return _resultProductFactory.Create(articleNumber);
		}
	}

	private IEnumerable<DriveCliqResultProduct> CreateCabinetWallCrossingProducts(CableSelectionData cableSelectionData)
	{
		var hasBushing = cableSelectionData.ConnectorsConfiguration.CableConfigurationOption.HasBushing();
		var connectorType = cableSelectionData.ConnectorsConfiguration.CabinetWallCrossingConnector;

		// Accessories are added only when the option has a bushing and a connector was chosen. For
		// JackSocket this yields two products, the closing cap first and then the socket.
		if (hasBushing && connectorType.HasValue)
		{
			if (connectorType == DriveCliqAccessoryType.JackSocket)
			{
				// when JackSocket is selected, we need closing cap too
				var articleNumberOfClosingCover = GetOrderNumberOfAccessory(DriveCliqAccessoryType.JackSocketClosingCap);
				yield return _resultProductFactory.Create(articleNumberOfClosingCover);
			}

			var articleNumberOfAccessory = GetOrderNumberOfAccessory(connectorType.Value);
			yield return _resultProductFactory.Create(articleNumberOfAccessory);
		}
	}

	private IEnumerable<DriveCliqResultProduct> CreateFirstExtCableProducts(CableSelectionData cableSelectionData)
	{
		if (cableSelectionData.ConnectorsConfiguration.CableConfigurationOption.HasFirstExtension())
		{
			// The RJ45 closing cap is added even when no first-extension cable order number is
			// set.
			if (cableSelectionData.ConnectorsConfiguration.FirstExtensionConnector == DriveCliqExtensionConnectorType.RJ45)
			{
				// when RJ45 is selected, we need closing cap too
				var articleNumberOfClosingCover = GetOrderNumberOfAccessory(DriveCliqAccessoryType.ClosingCap);
				yield return _resultProductFactory.Create(articleNumberOfClosingCover);
			}

			if (cableSelectionData.FirstExtensionCableOrderNumber != null)
			{
				var articleNumber = ArticleWithQuantity.AddHyphens(cableSelectionData.FirstExtensionCableOrderNumber);
				yield return _resultProductFactory.Create(articleNumber);
			}
		}
	}

	private IEnumerable<DriveCliqResultProduct> CreateSecondExtCableProducts(CableSelectionData cableSelectionData)
	{
		// Works like the first-extension case, but is keyed to the second extension's option
		// check, connector and order number.
		if (cableSelectionData.ConnectorsConfiguration.CableConfigurationOption.HasSecondExtension())
		{
			if (cableSelectionData.ConnectorsConfiguration.SecondExtensionConnector == DriveCliqExtensionConnectorType.RJ45)
			{
				// when RJ45 is selected, we need closing cap too
				var articleNumberOfClosingCover = GetOrderNumberOfAccessory(DriveCliqAccessoryType.ClosingCap);
				yield return _resultProductFactory.Create(articleNumberOfClosingCover);
			}

			if (cableSelectionData.SecondExtensionCableOrderNumber != null)
			{
				var articleNumber = ArticleWithQuantity.AddHyphens(cableSelectionData.SecondExtensionCableOrderNumber);
				yield return _resultProductFactory.Create(articleNumber);
			}
		}
	}

	/// <summary>
	/// Because callers are iterators, the NotSupportedException for an unmapped type surfaces
	/// during CreateResultProducts' AddRange, and no partial list is returned.
	/// </summary>
	private string GetOrderNumberOfAccessory(DriveCliqAccessoryType accessoryType)
	{
		if (_accessoryOrderNumbers.TryGetValue(accessoryType, out var orderNumber))
		{
			return ArticleWithQuantity.AddHyphens(orderNumber);
		}

		throw new NotSupportedException($"Accessory with type: {accessoryType} is not supported");
	}
}
