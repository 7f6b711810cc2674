/*
 * Builds a two-line display text for a 5SY result-list entry. The first line holds the formatted
 * MLFB followed by its rated current, breaking capacity, voltage and the temperature-dependent
 * rating at cabinet temperature. The second line holds the pole count and the localized pole
 * description. The text is passed through the shared device-list builder as the only device, so it
 * comes back unchanged rather than being combined with others.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultList5SYHelper
{
    /// <summary>
    /// Only ShortCircuitProtectionMlfb is set, so GetDeviceListText sees one device, returns this
    /// text as it stands and reports a single device; that flag is discarded.
    /// </summary>
    public static string Convert(Base5SYFilterResult listEntry, CultureInfo culture)
    {
        return ResultListHelper.GetDeviceListText(new StarterListEntryTextArgs5SY
        {
            ShortCircuitProtectionMlfb = CreateMlfbDisplayString5Sy(culture, listEntry)
        }, out _);
    }
    
    /// <summary>
    /// The ambient temperature is formatted with the culture's number format and a fixed " °C"
    /// suffix rather than through a unit helper.
    /// </summary>
    private static string CreateMlfbDisplayString5Sy(CultureInfo culture, Base5SYFilterResult listEntry)
    {
        var polesTooltip = TextProvider.GetText("NumberOfPolesLabel", culture);
        var polesText = TextProvider.GetText("NumberOfPoles", culture);
        var atText = TextProvider.GetText("At", culture);
        var in0 = ResultListHelper.GetCurrentStringWithUnit(culture, listEntry.RatedCurrent);
        var icu = ResultListHelper.GetKiloAmpereStringWithUnit(culture, listEntry.BreakingCapacityIcuIec60947);
        var numPoles = listEntry.NumberOfPoles.ToString(culture);
        var voltage = ResultListHelper.GetVoltageStringWithUnit(culture, listEntry.Voltage);
        var inTemp = ResultListHelper.GetCurrentStringWithUnit(culture, listEntry.RatedCurrentForTemperature);
        var ambientTemp = listEntry.CabinetTemperature.ToString(culture) + " °C";
        // The Poles value's own string form is used as the text key for its localized name.
        var polesLocal = TextProvider.GetText(listEntry.Poles.ToString(), culture);
        var mlfb = Siemens.Dalrilin.CPD.Common.Mlfb.Format(listEntry.Mlfb);
        
        var line1 = string.Create(culture, $"{mlfb} (In = {in0}, Icu = {icu}, U = {voltage}, {inTemp} {atText} {ambientTemp})");
        var line2 = string.Create(culture, $"{polesTooltip} = {numPoles}, {polesText} = {polesLocal}");
        // The result always contains exactly one CRLF between the two lines.
        return string.Join("\r\n", new[] { line1, line2 });
    }
}
