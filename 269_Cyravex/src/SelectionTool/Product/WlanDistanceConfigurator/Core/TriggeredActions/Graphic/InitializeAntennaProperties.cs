/*
 * Keeps the antenna amount and antenna accessories of both antenna pages consistent with the
 * selected device and antenna. Execute pairs DevicePage1 with AntennaPage1 and DevicePage2 with
 * AntennaPage2. A device with internal antennas has its amount and external antenna selection
 * cleared. For an external antenna, the amount choices run from 1 up to the computed maximum,
 * capped at two. When no antenna MLFB is set, the amount is cleared and the panel feedthrough and
 * lightning protection flags are forced to false.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
	internal class InitializeAntennaProperties : WlanDistanceConfiguratorTriggeredAction
	{
		private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;
		private Dictionary<string, List<RadioLicenceObject>> _radioLicences;

		public InitializeAntennaProperties(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos, Dictionary<string, List<RadioLicenceObject>> radioLicences)
			: base(wlanDistanceConfiguratorMetaInfos)
		{
			_wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
			_radioLicences = radioLicences;
		}


		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "DeviceMlfb";
				yield return "AntennaMlfb";
				yield return "WlanChannel";
				yield return "WlanDistanceConfigurator";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			SetAntennaProperties(model, "DevicePage1", "AntennaPage1");
			SetAntennaProperties(model, "DevicePage2", "AntennaPage2");
		}

		/// <summary>
		/// The amount is adjusted only when a device is selected. The reset below runs after that,
		/// on its own check. So a device with internal antennas, whose antenna MLFB is cleared in
		/// SetAntennaAmountOption, also gets its amount and both accessory flags reset in the same
		/// call.
		/// </summary>
		private void SetAntennaProperties(IGraph model, string participantPageName, string antennaPageName)
		{
			UserSelectionConfiguratorOptionalString participantMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, participantPageName);
			UserSelectionConfiguratorOptionalString antennaMlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, antennaPageName);
			UserSelectionConfiguratorOptionalString antennaAmountOption = WlanDistanceStructureHelper.GetAntennaAmountOption(model, antennaPageName);

			if (participantMlfbOption.HasValue)
			{
				SetAntennaAmountOption(participantMlfbOption, antennaMlfbOption, antennaAmountOption);
			}

			if (!antennaMlfbOption.HasValue)
			{
				ResetAntennaProperties(model, antennaPageName, antennaAmountOption);
			}
		}

		/// <summary>
		/// Without an antenna there is no amount to offer, and both accessory flags are set to
		/// false rather than left empty.
		/// </summary>
		private static void ResetAntennaProperties(IGraph model, string antennaPageName, UserSelectionConfiguratorOptionalString antennaAmountOption)
		{
			UserSelectionConfiguratorOptionalBool panelFeedthroughOption = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, antennaPageName);
			UserSelectionConfiguratorOptionalBool lightningProtectionOption = WlanDistanceStructureHelper.GetLightningProtectionOption(model, antennaPageName);

			antennaAmountOption.ClearValue();
			panelFeedthroughOption.Value = false;
			lightningProtectionOption.Value = false;
		}

		private void SetAntennaAmountOption(UserSelectionConfiguratorOptionalString participantMlfbOption, UserSelectionConfiguratorOptionalString antennaMlfbOption, UserSelectionConfiguratorOptionalString antennaAmountOption)
		{
			// The device's internal antenna count decides between the internal and external
			// antenna branches below.
			var antennaInter = _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(participantMlfbOption.Value, "AntennaInternalCount").AsInt();

			// Internal antennas: the amount gets an empty list of available values and the
			// external antenna choice is dropped.
			if (antennaInter > 0)
			{
				antennaAmountOption.ClearValue();
				SetAvailableValuesAndTrySelectValue(antennaAmountOption, Enumerable.Empty<string>());
				antennaMlfbOption.ClearValue();
			}
			else if (antennaMlfbOption.HasValue)
			{
				int maxAntennaCount = WlanDistanceCalculatorHelper.GetMaxAntennaCount(_wlanDistanceConfiguratorMetaInfos.ProductService, participantMlfbOption.Value, antennaMlfbOption.Value);
				// The cap gives at most "1" and "2". A maximum of 4 yields {"1","2"}, a maximum of
				// 1 yields {"1"}, and 0 yields an empty list.
				maxAntennaCount = System.Math.Min(maxAntennaCount, 2);
				SetAvailableValuesAndSelectValue(antennaAmountOption, Enumerable.Range(1, maxAntennaCount).Select(InvariantCultureConverter.IntToString));
			}
		}
	}
}
