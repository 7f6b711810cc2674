/*
 * Looks up options in the WLAN distance configurator's user selection graph by fixed page and
 * option names, and derives completion states from them. Antenna, device and stretch options sit
 * under named child compositions of "GraphicsPage", while radio settings are read directly from
 * "SettingsPage". AreSettingsCompleted feeds GetParticipantCompleted, which in turn gates
 * GetAntennaCompleted together with the cable and antenna checks. Each call resolves the page
 * chain from the model again, so no state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper
{
    internal static class WlanDistanceStructureHelper
    {
        /// <summary>
        ///     Gets all the CableOptions of an Antenna.
        /// </summary>
        /// <returns>
        ///     someCableOptions
        /// </returns>
        public static IEnumerable<UserSelectionConfiguratorOptionalString> GetAllCableOptions(IGraph model, string pageName)
        {
            // Per-page lookups start at "GraphicsPage", and the pageName argument then picks a
            // child composition beneath it.
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            // Resolves each name from GetAllCableOptionNames, in that order, against the antenna
            // page. ToList runs every lookup now, so the result is a snapshot taken at call time
            // and not a query run again on each enumeration. The `as` cast yields null if the
            // child is not a composition.
            return WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.GetAllCableOptionNames().Select(cableOptionName => UserSelectionStructureHelper.GetChildString(model, antennaPage as UserSelectionConfiguratorComposition, cableOptionName)).ToList();
        }

        /// <summary>
        ///     Gets the value of the NumberOfAntennas option of an Antenna.
        /// </summary>
        /// <returns>
        ///     Value of the Number of Antennas Option
        /// </returns>
        public static UserSelectionConfiguratorOptionalString GetAntennaAmountOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            // The direct cast throws InvalidCastException if the named child is not a
            // UserSelectionConfiguratorComposition. The `as` casts used by other getters here
            // yield null instead.
            var antennaPage = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);

            return UserSelectionStructureHelper.GetChildString(model, antennaPage, "AntennaAmount");
        }

        /// <summary>
        ///     Checks if antennapage is completed
        /// </summary>
        /// <returns>
        /// true if antenna page is completed or antenna is internal
        /// </returns>
        public static bool GetAntennaCompleted(IGraph model, IProductService productService, string pageName)
        {
            var antennaMlfbOption = GetAntennaMlfbOption(model, pageName);
            var antennaAmountOption = GetAntennaAmountOption(model, pageName);
            // Only "AntennaPage1" maps to "DevicePage1"; any other name maps to "DevicePage2".
            var devicePage = pageName == "AntennaPage1" ? "DevicePage1" : "DevicePage2";
            var antennaBuiltInCount = WlanDistanceCalculatorHelper.GetInternalAntennaCount(productService, devicePage);
            var deviceMlfbOption = GetDeviceMlfbOption(model, devicePage);
            // Short-circuiting keeps IsAntennaInternal from being called when the device option
            // has no value.
            var isAntennaInternal = deviceMlfbOption.HasValue && WlanDistanceConfigurationHelper.IsAntennaInternal(productService, deviceMlfbOption.Value);
            // && binds tighter than ||, so this reads: (antenna value and amount both set) or
            // built-in count nonzero or device antenna internal. Example: no antenna value, but
            // GetInternalAntennaCount returns 2, gives true.
            var allConnectedCables = antennaMlfbOption.HasValue && antennaAmountOption.HasValue || antennaBuiltInCount != 0 || isAntennaInternal;

            // Any visible cable option without a value overrides all three conditions above.
            // Hidden empty cable options are ignored.
            if (GetAllCableOptions(model, pageName).Any(cableOption => cableOption.Visible && !cableOption.HasValue))
            {
                allConnectedCables = false;
            }

            // A Warning from the participant check still counts as completed, and only Error
            // blocks it. So an antenna page can complete while its device page lacks a transmit
            // power attenuation.
            return allConnectedCables && GetParticipantCompleted(productService, model, devicePage) != ErrorStatus.Error;
        }

        /// <summary>
        /// GetAntennaCompleted reads this with an antenna page name and reads GetDeviceMlfbOption
        /// with the paired device page name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAntennaMlfbOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildString(model, antennaPage, "AntennaMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetAssumeCurrentConfigurationOption(IGraph model)
        {
            // Reads straight from the page, without the child-composition step the per-page
            // getters use.
            return UserSelectionStructureHelper.GetBoolOnPage(model, "GraphicsPage", "AssumeCurrentConfiguration");
        }

        public static UserSelectionConfiguratorOptionalString GetCableOption(IGraph model, string pageName, string optionName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildString(model, antennaPage as UserSelectionConfiguratorComposition, optionName);
        }

        public static UserSelectionConfiguratorOptionalString GetChannelWidthOption(IGraph model)
        {
            // SettingsPage getters take no page name, so both participants share one option.
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "ChannelWidth");
        }

        public static UserSelectionConfiguratorOptionalString GetCountryIsoOption(IGraph model)
        {
            // This option is separate from "Country", and AreSettingsCompleted checks only
            // "Country".
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "InternalCountryIso");
        }

        public static UserSelectionConfiguratorOptionalString GetCountryOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "Country");
        }

        public static UserSelectionConfiguratorOptionalString GetDataRateOption(IGraph model)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var channelPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, "WlanStretchPage");
            return UserSelectionStructureHelper.GetChildString(model, channelPage as UserSelectionConfiguratorComposition, "DataRate");
        }

        public static UserSelectionConfiguratorOptionalString GetDeviceMlfbOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildString(model, antennaPage, "DeviceMlfb");
        }

        public static UserSelectionConfiguratorOptionalDouble GetFreeSpaceLossOption(IGraph model)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var stretchPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, "WlanStretchPage");
            // FreeSpaceLoss and RadiusFresnelZone are the two fields that
            // WlanDistanceConfigurationRepairer lists for conversion.
            return UserSelectionStructureHelper.GetChildDouble(model, stretchPage as UserSelectionConfiguratorComposition, "FreeSpaceLoss");
        }

        public static UserSelectionConfiguratorOptionalString GetGuardIntervallOption(IGraph model)
        {
            // The lookup key is the literal "GuardIntervall", and changing its spelling changes
            // which option is found.
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "GuardIntervall");
        }

        public static UserSelectionConfiguratorOptionalString GetIeeeStandardOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "IeeeStandard");
        }

        public static UserSelectionConfiguratorOptionalBool GetLightningProtectionOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildBool(model, antennaPage, "LightningProtection");
        }

        public static UserSelectionConfiguratorOptionalBool GetPanelFeedthroughOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var antennaPage = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildBool(model, antennaPage, "PanelFeedthrough");
        }

        public static ErrorStatus GetParticipantCompleted(IProductService productservice, IGraph model, string pageName)
        {
            var deviceMlfbOption = GetDeviceMlfbOption(model, pageName);
            var transmitPowerAttenuationOption = GetTransmitPowerAttenuationOption(model, pageName);
            // True only when both the device value and the transmit power attenuation value are
            // set.
            var deviceMlfbOptionHasValue = deviceMlfbOption.HasValue && transmitPowerAttenuationOption.HasValue;

            // The IEEE check runs only when a device value exists, and it receives the IEEE
            // standard option object, not its value.
            var completed = deviceMlfbOption.HasValue && WlanDistanceConfigurationHelper.IsIeeeStandardSupportedByMlfb(productservice, deviceMlfbOption.Value, GetIeeeStandardOption(model));

            if (deviceMlfbOptionHasValue && AreSettingsCompleted(model) && completed)
            {
                return ErrorStatus.Ok;
            }
            // The same conditions with the attenuation missing give Warning. Example: device set,
            // settings complete, standard supported, attenuation empty returns Warning. The same
            // case with an unsupported standard falls through to Error.
            if (deviceMlfbOption.HasValue && !transmitPowerAttenuationOption.HasValue && AreSettingsCompleted(model) && completed)
            {
                return ErrorStatus.Warning;
            }
            // A missing device value, incomplete settings or an unsupported standard returns Error
            // whatever the attenuation holds.
            return ErrorStatus.Error;
        }

        public static UserSelectionConfiguratorOptionalString GetProfiNetOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "ProfiNet");
        }

        public static UserSelectionConfiguratorOptionalDouble GetRadiusFresnelZoneOption(IGraph model)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var stretchPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, "WlanStretchPage");
            return UserSelectionStructureHelper.GetChildDouble(model, stretchPage as UserSelectionConfiguratorComposition, "RadiusFresnelZone");
        }

        public static bool AreSettingsCompleted(IGraph model)
        {
            var countryOption = GetCountryOption(model);
            var ieeeStandardOption = GetIeeeStandardOption(model);
            var wlanChannelOption = GetWlanChannelOption(model);
            var profiNetOption = GetProfiNetOption(model);
            var channelWidthOption = GetChannelWidthOption(model);
            var guardIntervalOption = GetGuardIntervallOption(model);
            // Country, WLAN channel, IEEE standard and ProfiNet are always required. Guard
            // interval and channel width matter only in the branch below.
            var settingsCompleted = countryOption.HasValue && wlanChannelOption.HasValue && ieeeStandardOption.HasValue && profiNetOption.HasValue;

            if (settingsCompleted)
            {
                // For standards that IsStandard11N or IsStandard11Ac accept, guard interval and
                // channel width are also required. Any other standard leaves them unchecked.
                if (CsvResourceConstants.IeeeStandards.IsStandard11N(ieeeStandardOption.Value) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(ieeeStandardOption.Value))
                {
                    // Assigning here matches and-ing, because this branch runs only when the
                    // result is already true.
                    settingsCompleted = guardIntervalOption.HasValue && channelWidthOption.HasValue;
                }
            }
            return settingsCompleted;
        }

        public static UserSelectionConfiguratorOptionalDouble GetSignalStrengthOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var channelPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            // The caller's page name picks which child holds SignalStrength, unlike the getters
            // fixed to WlanStretchPage.
            return UserSelectionStructureHelper.GetChildDouble(model, channelPage as UserSelectionConfiguratorComposition, "SignalStrength");
        }

        public static UserSelectionConfiguratorOptionalString GetStreamsOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var channelPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            return UserSelectionStructureHelper.GetChildString(model, channelPage as UserSelectionConfiguratorComposition, "Streams");
        }

        public static bool GetStretchCompleted(IGraph model)
        {
            var dataRate = GetDataRateOption(model);
            var wlanstretch = GetWlanStretch(model);
            // A distance of zero counts as not completed even when set. Example: AntennaDistance 0
            // with a data rate chosen returns false.
            return dataRate.HasValue && wlanstretch.HasValue && wlanstretch.Value != 0;
        }

        public static UserSelectionConfiguratorOptionalString GetTransmitPowerAttenuationOption(IGraph model, string pageName)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var powerAttenuationPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, pageName);
            // GetParticipantCompleted reads this with a device page name, and a missing value
            // turns Ok into Warning.
            return UserSelectionStructureHelper.GetChildString(model, powerAttenuationPage as UserSelectionConfiguratorComposition, "TransmitPowerAttenuation");
        }

        public static UserSelectionConfiguratorOptionalString GetWlanChannelOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SettingsPage", "WlanChannel");
        }

        public static UserSelectionConfiguratorOptionalInt GetWlanStretch(IGraph model)
        {
            var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
            var channelPage = UserSelectionConfiguratorHelper.GetChild(model, graphicsPage, "WlanStretchPage");
            // The stretch value is the int option "AntennaDistance" on "WlanStretchPage", and
            // GetStretchCompleted requires it to be nonzero.
            return UserSelectionStructureHelper.GetChildInt(model, channelPage as UserSelectionConfiguratorComposition, "AntennaDistance");
        }

    }
}
