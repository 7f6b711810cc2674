/*
 * Formats a power socket as one line: its MLFB, or a user-defined label, then rated current,
 * voltage and a fixed single-pole text. Optional colour, version, cover, protective contact and
 * standard texts follow, and any that are empty are dropped. A null socket gives an empty string.
 */
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Mlfb = Siemens.Dalrilin.CPD.Common.Mlfb;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListPowerSocketHelper
{
    public static string Convert(IPowerSocketProperties? powerSocket, CultureInfo culture)
    {
        if (powerSocket == null) return string.Empty;
        
        // Mlfb + ratings
        var mlfb = Mlfb.Format(powerSocket.Mlfb) ?? TextProvider.GetText("UserDefined", culture);
        var inText = $"{TextProvider.GetText("In", culture)} = {powerSocket.RatedCurrent}A";
        var unText = $"{TextProvider.GetText("Un", culture)} = {powerSocket.Voltage}V";
        var poleText = "1 " + TextProvider.GetText("Pole", culture);

        // Each optional part becomes an empty string when its source is missing, so the filter
        // below removes it.
        var cells = new[]
        {
            powerSocket.Color,
            powerSocket.Version != null ? TextProvider.GetText("Version", culture) + " " + powerSocket.Version : string.Empty,
            powerSocket.Cover,
            powerSocket.Protection != null ? TextProvider.GetText("ProtectiveContact", culture) : string.Empty,
            powerSocket.PowerSocketStandard != PowerSocketStandard.None ? string.Format(culture, TextProvider.GetText("AccordingToStandard", culture), EnumUtility.GetDescription(powerSocket.PowerSocketStandard)) : string.Empty
        };
        
        var lineValues = string.Join(", ", cells.Where(i => !string.IsNullOrEmpty(i)));
        
        // Trimming first removes surrounding whitespace, such as the trailing space when no
        // optional parts exist, and then removes any commas at either end.
        return string.Create(culture, $"{mlfb}: {inText}, {unText}, {poleText} {lineValues}").Trim().Trim(',');
    }
}
