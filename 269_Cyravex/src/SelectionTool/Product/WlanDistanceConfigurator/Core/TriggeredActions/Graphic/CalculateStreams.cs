/*
 * Fills in the stream count for each of the two WLAN participant device pages. Execute calls
 * SetStreamsOption for DevicePage1 and then DevicePage2. Each call first clears the streams
 * option. If the IEEE standard option holds an 11n or 11ac value, it computes a count through
 * GetStreams and shows the option; otherwise it hides it. GetStreams reads device and antenna
 * options from the model and article properties from the product service held in the meta infos
 * field.
 */
using System.Collections.Generic;
using Cyravex.Base.Globalization;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
	internal class CalculateStreams : WlanDistanceConfiguratorTriggeredAction
	{
		private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

		public CalculateStreams(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
		{
			_wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
		}

		/// <summary>
		/// Names of the options the stream count depends on: antenna amount, IEEE standard, antenna
		/// MLFB and device MLFB.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "AntennaAmount";
				yield return "IeeeStandard";
				yield return "AntennaMlfb";
				yield return "DeviceMlfb";
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			SetStreamsOption(model, "DevicePage1");
			SetStreamsOption(model, "DevicePage2");
		}

		private void SetStreamsOption(IGraph model, string participantDevicePageName)
		{
			UserSelectionConfiguratorOptionalString streamsOption = WlanDistanceStructureHelper.GetStreamsOption(model, participantDevicePageName);
			UserSelectionConfiguratorOptionalString ieeeStandardOption = WlanDistanceStructureHelper.GetIeeeStandardOption(model);

			// Clearing first means a hidden option never keeps an old count, and a visible one is
			// always recomputed.
			streamsOption.ClearValue();

			if (ieeeStandardOption.HasValue && (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeStandardOption.Value) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeStandardOption.Value)))
			{
				// The count is stored as an invariant-culture string, so a result of 4 is written
				// as "4".
				streamsOption.Value = InvariantCultureConverter.IntToString(GetStreams(model, WlanDistanceConfigurator.WlanDistanceStructureNames.WlanParticipants.ParticipantDevicePageNameAndIdMapping[participantDevicePageName]));
				streamsOption.Visible = true;
			}
			else
			{
				streamsOption.Visible = false;
			}
		}

		/// <summary>
		/// Returns 0 when the device MLFB, the antenna amount or the antenna MLFB is unset, or when
		/// the antenna connections property is null. A device whose AntennaInternalCount is above
		/// zero returns the antenna amount as it is. Otherwise the result is connections per
		/// antenna times amount, so 2 connections and 2 antennas give 4.
		/// </summary>
		private int GetStreams(IGraph model, string wlanParticipantId)
		{
			var wlanParticipantDevicePageName = WlanDistanceConfigurator.WlanDistanceStructureNames.WlanParticipants.ParticipantDevicePageNameAndIdMapping[wlanParticipantId];
			var antennaPageName = WlanDistanceConfigurator.WlanDistanceStructureNames.WlanParticipants.ParticipantAntennaPageNameAndIdMapping[wlanParticipantId];

			UserSelectionConfiguratorOptionalString wlanDeviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, wlanParticipantDevicePageName);

			if (!wlanDeviceMlfbOption.HasValue)
			{
				return 0;
			}

			ValueWithUnit antennaInternalCountValue = _wlanDistanceConfiguratorMetaInfos.ProductService.GetArticlePropertyValue(wlanDeviceMlfbOption.Value, "AntennaInternalCount");

			UserSelectionConfiguratorOptionalString antennaAmountOption = WlanDistanceStructureHelper.GetAntennaAmountOption(model, antennaPageName);

			if (!antennaAmountOption.HasValue)
			{
				return 0;
			}

			// The amount is parsed with the invariant culture, matching how amounts are written as
			// strings elsewhere.
			int antennaAmount = InvariantCultureConverter.StringToInt(antennaAmountOption.Value);

			// With internal antennas the antenna MLFB is never consulted, so an antenna selection
			// left on the page has no effect on the count.
			if (!antennaInternalCountValue.IsNull && antennaInternalCountValue.AsInt() > 0)
			{
				return antennaAmount;
			}

			UserSelectionConfiguratorOptionalString antennaMlfbOption = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, antennaPageName);

			if (!antennaMlfbOption.HasValue)
			{
				return 0;
			}

			ValueWithUnit antennaConnectionsCountValue = _wlanDistanceConfiguratorMetaInfos.ProductService.GetArticlePropertyValue(antennaMlfbOption.Value, "AntennaConnectionsCount");

			if (antennaConnectionsCountValue == null)
			{
				return 0;
			}

			return antennaConnectionsCountValue.AsInt() * antennaAmount;
		}
	}
}
