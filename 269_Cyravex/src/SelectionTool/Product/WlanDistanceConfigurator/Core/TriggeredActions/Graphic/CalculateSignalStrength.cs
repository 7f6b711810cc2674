/*
 * Computes a signal strength for each of the two participants and writes it to each participant's
 * signal strength option. The inputs are the selected country, IEEE standard, WLAN channel, data
 * rate, channel width, guard interval and device order number. Execute first checks that the
 * required settings are complete. It then handles participant 1 and participant 2 in turn: it asks
 * the product service for the device's transmit power, caps it by that participant's transmit
 * power attenuation when one is set, and rounds it to one decimal. When the settings are
 * incomplete or no data rate is set, both strengths are set to 0. A missing device order number
 * ends Execute early; for participant 1 this also skips participant 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.Base.Globalization;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
    /// <summary>
    ///     TriggeredAction, welche die maximal erreichbare Signalstärke am Linkziel ermittelt.
    /// </summary>
    internal class CalculateSignalStrength : WlanDistanceConfiguratorTriggeredAction
    {
        /// <summary>
        /// Provides the ProductService that delivers the device transmit power.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        /// <summary>
        ///     Standard Konstruktor. Es muss ein WlanDistanceConfiguratorMetaInfos sein.
        /// </summary>
        /// <param name="wlanDistanceConfiguratorMetaInfos"></param>
        public CalculateSignalStrength(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        /// <inheritdoc />
        public override IEnumerable<string> Triggers
        {
            get
            {
                // Country is given as a literal string, while the other trigger names come from
                // the structure name constants.
                yield return "Country";
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.WlanChannel;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.ChannelWidth;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.WlanChannel;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.IeeeStandard;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.SettingsPage.GuardIntervall;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.TransmitPowerAttenuation;
                yield return WlanDistanceConfigurator.WlanDistanceStructureNames.WlanStretchPage.DataRate;
            }
        }

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var countryOption = WlanDistanceStructureHelper.GetCountryOption(model);
            var ieeeOption = WlanDistanceStructureHelper.GetIeeeStandardOption(model);
            var channelOption = WlanDistanceStructureHelper.GetWlanChannelOption(model);
            var channelWidthOption = WlanDistanceStructureHelper.GetChannelWidthOption(model);
            var guardIntervalOption = WlanDistanceStructureHelper.GetGuardIntervallOption(model);

            // This is true when something required is missing: country, channel or IEEE standard,
            // or guard interval or channel width for an 11n standard as judged by IsStandard11N.
            // Because && binds tighter than ||, guard interval and channel width are required only
            // for 11n. For example, a non-11n standard with no channel width still counts as
            // complete.
            var databaseComboBoxConditionForCalculation = !countryOption.HasValue || !channelOption.HasValue || !ieeeOption.HasValue || 
                                                          CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeOption.Value) && (!guardIntervalOption.HasValue || !channelWidthOption.HasValue);

            
            // The data rate is required as well, but it is checked separately in both branch
            // conditions below.
            var dataRateOption = WlanDistanceStructureHelper.GetDataRateOption(model);

            if (dataRateOption.HasValue && !databaseComboBoxConditionForCalculation)
            {
                var transmitPowerAttenuationOption = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
                var signalStrength1Option = WlanDistanceStructureHelper.GetSignalStrengthOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
                var deviceMlfb1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);

                // Returning here leaves participant 1's strength at its previous value, not 0, and
                // skips the participant 2 block as well.
                if (!deviceMlfb1.HasValue)
                {
                    return;
                }

                //Zielgeräte Ausgangsleistung
                var transmitPowerDevice1 = _wlanDistanceConfiguratorMetaInfos.ProductService.GetTransmitpowerSingle(
                    countryOption.Value,
                    ieeeOption.Value,
                    InvariantCultureConverter.StringToInt(channelOption.Value),
                    dataRateOption.Value,
                    channelWidthOption.HasValue ? channelWidthOption.Value : string.Empty,
                    deviceMlfb1.Value,
                    guardIntervalOption.HasValue ? GuardIntervalPair.GetGuardIntervalValue(guardIntervalOption.Value) : default(int?));

                // The attenuation acts as an upper bound. For example, a device power of 18 with
                // an attenuation of "15" gives 15, while "20" keeps 18. The attenuation string is
                // parsed through InvariantCultureConverter before comparing.
                if (transmitPowerAttenuationOption.HasValue)
                {
                    signalStrength1Option.Value = RoundSignalStrength(Math.Min(transmitPowerDevice1, InvariantCultureConverter.StringToDouble(transmitPowerAttenuationOption.Value)));
                }
                else
                {
                    // Without an attenuation the device's transmit power is used as it is, only
                    // rounded.
                    signalStrength1Option.Value = RoundSignalStrength(transmitPowerDevice1);
                }
            }

            else
            {
                // Incomplete settings or a missing data rate reset the strength to 0 rather than
                // keeping an older value.
                WlanDistanceStructureHelper.GetSignalStrengthOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1).Value = 0;
            }

            // The same completeness condition is checked again, so participant 2 is computed only
            // under the same inputs as participant 1.
            if (dataRateOption.HasValue && !databaseComboBoxConditionForCalculation)
            {
                var signalStrength2Option = WlanDistanceStructureHelper.GetSignalStrengthOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
                var transmitPowerAttenuationOption = WlanDistanceStructureHelper.GetTransmitPowerAttenuationOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);

                var deviceMlfb2 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
                // Unlike the reset path, a missing device 2 leaves its strength unchanged.
                if (!deviceMlfb2.HasValue)
                {
                    return;
                }

                //Zielgeräte Ausgangsleistung
                var transmitPowerDevice2 = _wlanDistanceConfiguratorMetaInfos.ProductService.GetTransmitpowerSingle(
                    countryOption.Value,
                    ieeeOption.Value,
                    InvariantCultureConverter.StringToInt(channelOption.Value),
                    dataRateOption.Value,
                    channelWidthOption.HasValue ? channelWidthOption.Value : string.Empty,
                    deviceMlfb2.Value,
                    guardIntervalOption.HasValue ? GuardIntervalPair.GetGuardIntervalValue(guardIntervalOption.Value) : default(int?));

                // The same cap as for participant 1, using participant 2's own attenuation.
                if (transmitPowerAttenuationOption.HasValue)
                {
                    signalStrength2Option.Value = RoundSignalStrength(Math.Min(transmitPowerDevice2, InvariantCultureConverter.StringToDouble(transmitPowerAttenuationOption.Value)));
                }
                else
                {
                    signalStrength2Option.Value = RoundSignalStrength(transmitPowerDevice2);
                }
            }

            else
            {
                // The reset to 0 happens here only when the inputs are incomplete, not when device
                // 2 is missing.
                WlanDistanceStructureHelper.GetSignalStrengthOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2).Value = 0;
            }
        }

        /// <summary>
        /// Math.Round with one digit uses its default to-even midpoint handling. For example, 17.46
        /// becomes 17.5 and 17.44 becomes 17.4.
        /// </summary>
        private double RoundSignalStrength(double signalStrength)
        {
            return Math.Round(signalStrength, 1);
        }
    }
}
