/*
 * Static helpers that read IEC or UL main switch data for display and navigation. Most methods
 * branch on whether the runtime type is MainSwitchDataIec or MainSwitchDataUl. They return
 * voltages, frequency text, colour palettes, text ids, navigation targets or single-line-diagram
 * view models. Any other type falls back to zero, an empty string, an empty sequence or null,
 * depending on the method.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Cyravex.Plugin;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels
{
    internal static class MainSwitchConfigHelper
    {
        /// <summary>
        /// Picks the combined feeder current limit for the switch type. Any unmatched type falls
        /// back to the IEC limit.
        /// </summary>
        public static double GetMaxResultCurrentOfAllFeeders(MainSwitchType type) =>
            type switch
            {
                MainSwitchType.Iec3VA or MainSwitchType.Iec3VA => Constants.MaxResultCurrentOfAllIecFeeders,
                MainSwitchType.Ul3VA_ITCB or MainSwitchType.Ul3VA_ITCB or MainSwitchType.Ul3VA_MCS => Constants.MaxResultCurrentOfAllUlFeeders,
                _ => Constants.MaxResultCurrentOfAllIecFeeders
            };


        public static int GetNominalVoltageAsInt(MainSwitchData mainSwitch)
        {
            int voltage = 0;
            if (mainSwitch is MainSwitchDataIec mainSwitchDataIec)
            {
                // Uses the minimum of the IEC nominal voltage range. Missing NetProperties gives
                // 0.
                voltage = mainSwitchDataIec.NetProperties?.NominalVoltage.Minimum.AsInt() ?? 0;
            }
            // Not an else branch, but an object matches at most one of the two types, so only one
            // assignment can take effect.
            if (mainSwitch is MainSwitchDataUl mainSwitchDataUl)
            {
                // The UL voltage value is converted to an integer through CableDataUl.GetVoltage.
                // A missing voltage or missing NetProperties gives 0.
                voltage = mainSwitchDataUl.NetProperties?.NominalVoltage != null ? CableDataUl.GetVoltage(mainSwitchDataUl.NetProperties.NominalVoltage) : 0;
            }
            return voltage;
        }

        /// <summary>
        /// retreive normal culture string from the main switch  data 
        /// </summary>
        public static string? GetNominalVoltage(MainSwitchData mainSwitch, CultureInfo info)
        {

            if (mainSwitch is MainSwitchDataIec mainSwitchDataIec)
            {
                // With null NetProperties, concatenating null leaves just "AC ".
                return "AC " + mainSwitchDataIec.NetProperties?.NominalVoltage.Minimum.AsDisplayValue(info, false);
            }
            if (mainSwitch is MainSwitchDataUl mainSwitchDataUl)
            {
                // UL returns the voltage's description text. Null NetProperties gives null, not an
                // empty string.
                return mainSwitchDataUl.NetProperties?.NominalVoltage.GetDescription();
            }

            // Only a switch that is neither IEC nor UL reaches the empty string.
            return string.Empty;

        }

        /// <summary>
        /// retreive normal culture string from the main switch  data 
        /// </summary>
        public static string? GetFrequency(MainSwitchData mainSwitch, CultureInfo info)
        {

            if (mainSwitch is MainSwitchDataIec mainSwitchDataIec)
            {
                // Both branches format the same way. Null NetProperties yields null.
                return mainSwitchDataIec.NetProperties?.Frequency.AsDisplayValue(info, false);
            }
            if (mainSwitch is MainSwitchDataUl mainSwitchDataUl)
            {
                return mainSwitchDataUl.NetProperties?.Frequency.AsDisplayValue(info, false);
            }

            return string.Empty;

        }

        /// <summary>
        /// Returns the operator colours offered in the GUI for the switch's standard.
        /// </summary>
        public static IEnumerable<Color3LD> GetOperatorColor(MainSwitchData mainSwitch)
        {
            if (mainSwitch is MainSwitchDataIec)
            {
                return AvailableInGui.Color3LDInIecGui;
            }
            else if (mainSwitch is MainSwitchDataUl)
            {
                return AvailableInGui.Color3LDInUlGui;
            }
            return [];
        }

        public static string? GetProtectiveFunctionsLegend(TripUnitClass3VA tripClass3Va, ICpdService service)
        {
            // Any trip unit class other than Thermal or Electronic returns null, so no legend text
            // is produced.
            return tripClass3Va switch
            {
                TripUnitClass3VA.Thermal => service.TextProvider.GetText("TripUnitTypeLegendThermalMagnetic"),
                TripUnitClass3VA.Electronic => service.TextProvider.GetText("TripUnitTypeLegendElectronic"),
                _ => null,
            };
        }

        /// <summary>
        /// This method Navigates to the Infeeds from the MainSwitch
        /// </summary>
        /// <param name="services"> services container</param>
        /// <param name="mainSwitch">MainSwitch</param>
        public static void NavigateToInfeedSettings(ICpdServiceContainer services, MainSwitchData mainSwitch)
        {
            // A null services container skips navigation entirely. The target is the switch's own
            // Infeed object.
            if (mainSwitch is MainSwitchDataIec iec && services is not null)
            {
                services.Platform.NavigationService.Navigate(iec.Infeed);
            }

            if (mainSwitch is MainSwitchDataUl ul && services is not null)
            {
                services.Platform.NavigationService.Navigate(ul.Infeed);
            }
        }

        /// <summary>
        /// This method Navigates to the MainCircuit View from the MainSwitch
        /// </summary>
        /// <param name="services">Services container</param>
        public static void NavigateToMainCircuit(ICpdServiceContainer services)
        {
            if (services is not null)
            {
                // Navigates to the main circuit module's shared instance, not to a new module.
                services.Platform.NavigationService.Navigate(MainCircuitModule.ReferenceInstance);
            }
        }

        public static string SystemConfigurationValue(MainSwitchData mainSwitch)
        {
            var systemConfigValue = string.Empty;
            if (mainSwitch is MainSwitchDataIec iec)
            {
                // The enum name of the system configuration is used as a text key. It is then
                // resolved in the current UI culture.
                systemConfigValue = iec.NetProperties.SystemConfiguration.ToString();
            }
            else if (mainSwitch is MainSwitchDataUl ul)
            {
                systemConfigValue = ul.NetProperties.SystemConfiguration.ToString();
            }
            return TextProvider.GetText(systemConfigValue, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets the text label ID for the short circuit current rating label based on the main switch type.
        /// </summary>
        /// <param name="mainSwitch">The main switch data.</param>
        /// <returns>The text label ID for the short circuit current rating.</returns>
        public static string ShortCircuitCurrentLabelTextId(MainSwitchData mainSwitch)
        {
            // Returns a text id for the caller to resolve, not the display text itself.
            var labelTextId = string.Empty;
            if (mainSwitch is MainSwitchDataIec)
            {
                labelTextId = "MaxShortCircuitCurrentRating";
            }
            else if (mainSwitch is MainSwitchDataUl)
            {
                labelTextId = "MaxShortCircuitCurrentUL";

            }
            return labelTextId;
        }

        /// <summary>
        /// Each call creates a new diagram view model bound to the switch's infeed, the service and
        /// the device. A switch of any other type returns null.
        /// </summary>
        public static SldConfigViewModel? SetMainSwitchSld(MainSwitchData mainSwitch, ICpdService service, IReadOnlyDevice mainSwitchDevice)
        {
            if (mainSwitch is MainSwitchDataIec mainSwitchIec)
            {
                return new MainSwitchIecViewModel(mainSwitchIec.Infeed, service, mainSwitchDevice);
            }
            if (mainSwitch is MainSwitchDataUl mainSwitchUl)
            {
                return new MainSwitchUlViewModel(mainSwitchUl.Infeed, service, mainSwitchDevice);
            }
            return null;
        }
    }
}
