/*
 * Keeps the cable options of both antenna pages in line with the chosen device and antenna. For
 * each page, Execute calls CableHelper.SetDependedOnProperties and then SetCablesValues.
 * SetCablesValues reads AntennaMlfb, DeviceMlfb and AntennaDirectConnected from that same helper,
 * so the two calls must stay paired per page and in this order. When the device has no internal
 * antenna and the antenna is not directly connected, each cable gets its list of lengths;
 * otherwise it is hidden and cleared. For QMA antennas, the three cables ending at the antenna
 * then get a fixed length list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
	internal class InitializeCables : WlanDistanceConfiguratorTriggeredAction
	{
		/// <summary>
		/// One helper serves both pages. SetCablesValues reads its AntennaMlfb, DeviceMlfb and
		/// AntennaDirectConnected after SetDependedOnProperties has run for the same page.
		/// </summary>
		private readonly CableHelper _cableHelper;
		private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

		public InitializeCables(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
		{
			_wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
			_cableHelper = new CableHelper(wlanDistanceConfiguratorMetaInfos);
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "AntennaMlfb";
				yield return "LightningProtection";
				yield return "PanelFeedthrough";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			_cableHelper.SetDependedOnProperties(model, "AntennaPage1");
			SetCablesValues(model, "AntennaPage1");

			_cableHelper.SetDependedOnProperties(model, "AntennaPage2");
			SetCablesValues(model, "AntennaPage2");
		}

		/// <summary>
		/// True only when the participant page paired with this antenna page has a device selected
		/// whose AntennaInternalCount is above zero.
		/// </summary>
		private bool GetAntennaInternal(IGraph model, string nameAntennaPage)
		{
			var participantPageName = WlanDistanceConfigurationHelper.GetParticipantPageName(nameAntennaPage);
			var deviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, participantPageName);

			return deviceMlfbOption.HasValue && _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(deviceMlfbOption.Value, "AntennaInternalCount").AsInt() > 0;
		}

		/// <summary>
		/// Hides and empties a cable so that no old length remains for a setup that does not use
		/// it.
		/// </summary>
		private void ResetCable(UserSelectionConfiguratorOptionalString cableOption)
		{
			cableOption.Visible = false;
			cableOption.ClearValue();
		}

		private void SetCablesValues(IGraph model, string nameAntennaPage)
		{
			bool isAntenneInternal = GetAntennaInternal(model, nameAntennaPage);

			// With no antenna MLFB nothing is changed, so the cable options keep their previous
			// values and visibility.
			if (string.IsNullOrEmpty(_cableHelper.AntennaMlfb)) return;

			UserSelectionConfiguratorOptionalString cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CableAccessPointToAntenna");
			// Every cable below is guarded by the same three-part test: external antenna, not
			// directly connected, and a device selected. Failing any part hides and clears that
			// cable.
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CableAccessPointToPanelFeedthrough");
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CableAccessPointToLightningProtection");
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CablePanelFeedthroughToAntenna");
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CablePanelFeedthroughToLightningProtection");
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntennaPage, "CableLightningProtectionToAntenna");
			if (!isAntenneInternal && !_cableHelper.AntennaDirectConnected && !string.IsNullOrEmpty(_cableHelper.DeviceMlfb))
			{
				SetCableValues(cableOption);
			}
			else
			{
				ResetCable(cableOption);
			}

			// Any connection type other than the exact QMA text ends the method here, after all
			// six cables have been handled.
			var antennaConnection = _wlanDistanceConfiguratorMetaInfos.ProductService.GetArticlePropertyValue(_cableHelper.AntennaMlfb, "AntennaConnectionType").AsString(null);

			if (antennaConnection != "QMA Connector")
			{
				return;
			}

			// For QMA antennas, the three cables that end at the antenna get their lists replaced
			// by CableLengthOnly01. Each entry is converted to a double and written as an
			// invariant-culture string. This runs even when these cables were reset above.
			var antennaCableOption = WlanDistanceStructureHelper.GetCableOption(
				model, nameAntennaPage,
				"CableAccessPointToAntenna");
			SetAvailableValuesAndSelectValue(antennaCableOption, IwlanConstantLists.CableLengthOnly01.Select((cable) => InvariantCultureConverter.DoubleToString(_cableHelper.ConvertToDouble(cable))));

			var panelFeedthroughCableOption = WlanDistanceStructureHelper.GetCableOption(
				model, nameAntennaPage,
				"CablePanelFeedthroughToAntenna");
			SetAvailableValuesAndSelectValue(panelFeedthroughCableOption, IwlanConstantLists.CableLengthOnly01.Select((cable) => InvariantCultureConverter.DoubleToString(_cableHelper.ConvertToDouble(cable))));

			var lightningProtectionCableOption = WlanDistanceStructureHelper.GetCableOption(
				model, nameAntennaPage,
				"CableLightningProtectionToAntenna");
			SetAvailableValuesAndSelectValue(lightningProtectionCableOption, IwlanConstantLists.CableLengthOnly01.Select((cable) => InvariantCultureConverter.DoubleToString(_cableHelper.ConvertToDouble(cable))));
		}

		private void SetCableValues(UserSelectionConfiguratorOptionalString cableOption)
		{
			// The option is hidden here; GetCableList shows it again when it belongs to the current
			// panel feedthrough and lightning protection choice.
			cableOption.Visible = false;

			// Only Item1 of the tuple returned by GetCableList is used. Lengths are written with
			// the current locale's culture, unlike the invariant strings used for the QMA lists.
			IEnumerable<ValueWithUnit> cableCollection = _cableHelper.GetCableList(cableOption).Item1;
			SetAvailableValuesAndTrySelectValue(cableOption, new List<string>(cableCollection.Select(x => x.AsString(_wlanDistanceConfiguratorMetaInfos.LocaleAppComponent.CurrentCulture))));
		}
	}
}
