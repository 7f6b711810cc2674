/*
 * Builds localized display strings for 3VA and 3LD main switches. It also picks the highest
 * cabinet temperature for an IEC or UL infeed and returns the trip units offered in the GUI for a
 * 3VA trip unit class. The text methods read labels and the culture from an ITextProvider that may
 * be null. In that case the labels interpolate as empty text, and number formatting falls back to
 * the current culture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class MainSwitchHelpers
    {
        /// <summary>
        /// Returns two rows joined by CRLF. The first holds the order number, rated current,
        /// breaking capacity converted from A to kA and frame size, and the second holds the
        /// connection text. For example, a breaking capacity of 36000 is shown as Icu = 36 kA.
        /// </summary>
        public static string? Get3VaDisplayValue(ITextProvider textProvider, Mlfb orderNumber,
            double ratedCurrent, double breakingCapacity3Va, double frameSize3Va,
            ConnectionTypeMainCircuit3VA connectionType3Va)
        {
            var currentCulture = textProvider?.GetCurrentCulture();

            double icuInKA = breakingCapacity3Va / 1_000;
            var frameSize = textProvider?.GetText("FrameSize");
            var connection = textProvider?.GetText("Connection");

            // The connection text is looked up by the enum name followed by Description. The
            // generic additional-accessory text appears only when that lookup returns null.
            string? connectionDescription = textProvider?.GetText($"{connectionType3Va}Description") ?? textProvider?.GetText("AdditionalAccessoryRequired");

            string column1Row1 = string.Create(currentCulture, $"{orderNumber} (In = {ratedCurrent} A, Icu = {icuInKA} kA, {frameSize} = {frameSize3Va} A)");
            string column1Row2 = string.Create(currentCulture, $"{connection} = {connectionDescription}");
            return string.Join("\r\n", column1Row1, column1Row2);
        }

        /// <summary>
        /// Uses the same two-row layout for 3LD switches: the short-circuit current with fuse is
        /// shown in kA, and the handle mounting and design texts are each fetched by a key built
        /// from their enum name.
        /// </summary>
        public static string? Get3LdDisplayValue(ITextProvider textProvider, Mlfb orderNumber,
            double ratedCurrent, double shortCircuitCurrentWithFuse,
            MountingOfHandle3LD mountingOfHandle, DesignOfHandle3LD designOfHandle)
        {
            var currentCulture = textProvider?.GetCurrentCulture();

            double icscInKA = shortCircuitCurrentWithFuse / 1_000;
            string? mountingOfHandleLabel = textProvider?.GetText("MountingOfHandle_Description");
            string? mountingOfHandleDescription = textProvider?.GetText($"MountingOfHandle{mountingOfHandle}Description");
            string? designOfHandleLabel = textProvider?.GetText("DesignOfHandle3LD_Description");
            string? designOfHandleDescription = textProvider?.GetText($"DesignOfHandle3LD{designOfHandle}Description");

            string column1Row1 = string.Create(currentCulture, $"{orderNumber} (In = {ratedCurrent} A, Icsc = {icscInKA} kA)");
            string column1Row2 = string.Create(currentCulture, $"{mountingOfHandleLabel} = {mountingOfHandleDescription}, {designOfHandleLabel} = {designOfHandleDescription}");
            return string.Join("\r\n", column1Row1, column1Row2);
        }

        public static string Get3LdRequiredMaximumLineSideFuse(ITextProvider? textProvider, string? fuseSpec,
            int ratedCurrentOfFuse, double letThroughEnergyWithFuse, double letThroughCurrentWithFuse)
        {
            // The optional spec comes first, so a null or empty spec gives just "In 63 A".
            string value = $"{(!string.IsNullOrEmpty(fuseSpec) ? fuseSpec + ", " : "")}In {ratedCurrentOfFuse} A";

            // The let-through values are appended only when at least one is positive, and I²t is
            // formatted with one decimal. For example, 12.34 and 5000 give "In 63 A, I²t 12.3
            // kA²/s, Ic 5000 A", with the decimal separator taken from the culture.
            if (letThroughEnergyWithFuse > 0 || letThroughCurrentWithFuse > 0)
            {
                value += $", I²t {letThroughEnergyWithFuse.ToString("0.0", textProvider?.GetCurrentCulture())} kA²/s, " +
                    $"Ic {letThroughCurrentWithFuse.ToString(textProvider?.GetCurrentCulture())} A";
            }

            return value;
        }

        /// <summary>
        /// Returns the highest cabinet air temperature among the infeed's load feeders, skipping
        /// entries whose feeder is null. The configured inside temperature, or 40 when the
        /// environment or its defaults are null, is used only when the infeed is null or no feeder
        /// remains. That default is not compared with the feeder values, so feeders at 30 and 35
        /// give 35 even when the default is 45.
        /// </summary>
        public static int GetDefaultOrHighestTemperatureForInfeed(
            this ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            InfeedIecModel infeed)
        {
            int ambientTemperatureOutsideInDegreeCelsius = mainCircuitEnvironmentIec?.FeederDefaultsIec?.TemperatureInside.AsInt() ?? 40;

            // ToList materializes the query once, so the Any check and Max work on the same list
            // instead of running the query twice.
            IEnumerable<int>? temperaturesInsideCabinet = infeed?.LoadFeeders
                .Where(loadFeeder => loadFeeder.Feeder != null)
                .Select(loadFeeder => loadFeeder.Feeder)
                .Select(feeder => feeder.AirTemperatureInsideCabinet.AsInt())
                .ToList();

            if (temperaturesInsideCabinet?.Any() != true)
            {
                return ambientTemperatureOutsideInDegreeCelsius;
            }

            return temperaturesInsideCabinet.Max();
        }

        /// <summary>
        /// UL counterpart with identical logic, taking its default from the UL feeder defaults.
        /// </summary>
        public static int GetDefaultOrHighestTemperatureForInfeed(
            this ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl,
            InfeedUlModel infeed)
        {
            int ambientTemperatureOutsideInDegreeCelsius = mainCircuitEnvironmentUl?.FeederDefaultsUl?.TemperatureInside.AsInt() ?? 40;

            IEnumerable<int>? temperaturesInsideCabinet = infeed?.LoadFeeders
                .Where(loadFeeder => loadFeeder.Feeder != null)
                .Select(loadFeeder => loadFeeder.Feeder)
                .Select(feeder => feeder.AirTemperatureInsideCabinet.AsInt())
                .ToList();

            if (temperaturesInsideCabinet?.Any() != true)
            {
                return ambientTemperatureOutsideInDegreeCelsius;
            }

            return temperaturesInsideCabinet.Max();
        }

        /// <summary>
        /// Both UL switch types share the UL lists. Any other combination, including unmapped enum
        /// values, yields an empty array, and ToArray returns a new array on each call.
        /// </summary>
        public static IReadOnlyList<TripUnit3VA> Get3VaTripUnits(TripUnitClass3VA tripUnitClass3VA, MainSwitchType mainSwitchType) =>
            ((tripUnitClass3VA, mainSwitchType) switch
            {
                (TripUnitClass3VA.Thermal, MainSwitchType.Iec3VA) => AvailableInGui.ThermalTripUnitInGuiIec,
                (TripUnitClass3VA.Thermal, MainSwitchType.Ul3VA_ITCB) => AvailableInGui.ThermalTripUnitInGuiUl,
                (TripUnitClass3VA.Thermal, MainSwitchType.Ul3VA_MCS) => AvailableInGui.ThermalTripUnitInGuiUl,
                (TripUnitClass3VA.Electronic, MainSwitchType.Iec3VA) => AvailableInGui.ElectronicTripUnitInGuiIec,
                (TripUnitClass3VA.Electronic, MainSwitchType.Ul3VA_ITCB) => AvailableInGui.ElectronicTripUnitInGuiUl,
                (TripUnitClass3VA.Electronic, MainSwitchType.Ul3VA_MCS) => AvailableInGui.ElectronicTripUnitInGuiUl,
                _ => Enumerable.Empty<TripUnit3VA>(),
            })
            .ToArray();
    }
}
