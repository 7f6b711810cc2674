/*
 * Refills the available data rates whenever a setting, antenna or device choice changes. The list
 * stays empty while antenna, device or IEEE standard input is missing, and for 802.11n and
 * 802.11ac also while the guard interval or channel width is unset. Otherwise the rates come from
 * the product service for the standard, channel width, guard interval, a stream count capped at 3,
 * and participant 1's device. With PROFINET active, an 802.11n or 802.11a/g standard narrows the
 * list to one fixed rate. That list goes through the non-Try setter, while every other case uses
 * SetAvailableValuesAndTrySelectValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic;

internal class InitializeDataRate : WlanDistanceConfiguratorTriggeredAction
{
    private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

    public InitializeDataRate(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
    {
        _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
    }
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.ProfiNet;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.ChannelWidth;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.WlanChannel;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.IeeeStandard;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.GuardIntervall;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.AntennaAmount;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.Mlfb;
            yield return WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.Mlfb;
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var ieeeOption = WlanDistanceStructureHelper.GetIeeeStandardOption(model);
        var channelWidthOption = WlanDistanceStructureHelper.GetChannelWidthOption(model);
        var guardIntervallOption = WlanDistanceStructureHelper.GetGuardIntervallOption(model);
        
        var antennaAmountOption1 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
        var deviceMlfbOption1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
        var deviceMlfbOption2 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
        var device1Internal = deviceMlfbOption1.HasValue && WlanDistanceConfigurationHelper.IsAntennaInternal(_wlanDistanceConfiguratorMetaInfos.ProductService, deviceMlfbOption1.Value);
        var device2Internal = deviceMlfbOption2.HasValue && WlanDistanceConfigurationHelper.IsAntennaInternal(_wlanDistanceConfiguratorMetaInfos.ProductService, deviceMlfbOption2.Value);
        // An internal antenna on device 1 counts the same as a chosen antenna amount. Likewise an
        // internal antenna on device 2 stands in for a chosen standard in hasDevices, but the
        // rates are looked up by the standard, so they stay disabled until one is chosen.
        var hasAntennas = antennaAmountOption1.HasValue || device1Internal;
        var hasDevices = ieeeOption.HasValue || device2Internal;
        var disableDataRate = !hasAntennas || !hasDevices || !ieeeOption.HasValue;

        var streamsOption1 = WlanDistanceStructureHelper.GetStreamsOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
        var streamsOption2 = WlanDistanceStructureHelper.GetStreamsOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
        
        // True means the rate list must stay empty, for any standard when disableDataRate holds,
        // and for 11n/11ac when guard interval or channel width is missing. The || short-circuit
        // skips reading ieeeOption.Value when no standard is set.
        var nValueSelected = disableDataRate || ((CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeOption.Value) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeOption.Value)) && (!guardIntervallOption.HasValue || !channelWidthOption.HasValue));
        // A stream count of 0 is treated as unspecified and ignored. For example, participant 1
        // with "2" and participant 2 with "0" gives min(2, 3) = 2, and neither set gives 3.
        var streamsAmount = 3;
        //3 is max value here
        if (streamsOption1.HasValue && InvariantCultureConverter.StringToInt(streamsOption1.Value) != 0)
        {
            streamsAmount = Math.Min(InvariantCultureConverter.StringToInt(streamsOption1.Value), streamsAmount);
        }
        if (streamsOption2.HasValue && InvariantCultureConverter.StringToInt(streamsOption2.Value) != 0)
        {
            streamsAmount = Math.Min(InvariantCultureConverter.StringToInt(streamsOption2.Value), streamsAmount);
        }
        // Starting empty means that when nValueSelected is true, the option's available values are
        // cleared rather than left stale.
        var dataRates = new List<string>();
        var dataOption = WlanDistanceStructureHelper.GetDataRateOption(model);
        if (!nValueSelected)
        {
            var deviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
            // Channel width falls back to an empty string and guard interval to null; both can be
            // unset here only for standards other than 11n/11ac.
            dataRates = _wlanDistanceConfiguratorMetaInfos.ProductService.GetDataRateList(ieeeOption.Value, channelWidthOption.HasValue ? channelWidthOption.Value : String.Empty, guardIntervallOption.HasValue ? GuardIntervalPair.GetGuardIntervalValue(guardIntervallOption.Value) : null, InvariantCultureConverter.IntToString(streamsAmount!), deviceMlfbOption.Value).ToList();
        }
        // The PROFINET override only applies when rates were looked up. For a standard that is
        // neither 11n nor 11a/g, the looked-up list is kept but still goes through the non-Try
        // setter.
        if (!nValueSelected && WlanDistanceConfigurationHelper.HasProfiNet(model))
        {
            if (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeOption.Value))
            {
                // The rate string uses a comma as the decimal separator, so it must match the
                // format of the values the product service returns.
                dataRates = new List<string>
                {
                    {"19,5"}
                };
            }
            else if (ieeeOption.Value == "802.11a" || ieeeOption.Value == "802.11g")
            {
                dataRates = new List<string>
                {
                    {"12"}
                };
            }
            SetAvailableValuesAndSelectValue(dataOption, dataRates);
        }
        else
        {
            SetAvailableValuesAndTrySelectValue(dataOption, dataRates);
        }
    }
}
