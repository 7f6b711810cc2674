/*
 * Formats an ET200SP starter entry as a result-list text. The starter's MLFB, rated current,
 * breaking capacity and voltage become the switching-device text, and the overload current range
 * fills the range text. A positive maximum switching rate is added as extra info.
 * ResultListHelper.Create then joins these parts, and with just one device the device text comes
 * first.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListET200SPHelper
{
    public static string Convert(BaseET200SPStarterFilterResult listEntry, CultureInfo culture)
    {
        var switchingMlfbTxt = FormatMlfbStringET200SP(listEntry, culture);

        // The IEC range key is used for every ET200SP entry, regardless of any other property.
        var startText = TextProvider.GetText("StarterListEntryRangeTextIec", culture);
        var loadFeederParameters = new StarterListEntryTextArgs
        {
            SwitchingMlfb = switchingMlfbTxt,
            OverloadSettingLowerCurrent = listEntry.OverloadCurrentMin,
            OverloadSettingUpperCurrent = listEntry.OverloadCurrentMax,
            StartText = startText
        };
        
        // Zero or negative rates are treated as not given and leave AdditionalInfo unset.
        if (listEntry.MaximalSwitchingsPerHour > 0)
        {
            loadFeederParameters.AdditionalInfo = $"{TextProvider.GetText("MaxSwitchCountPerHour", culture)} = {listEntry.MaximalSwitchingsPerHour}";
        }

        var startTxt = ResultListHelper.Create(loadFeederParameters, culture);
        
        return startTxt;
    }

    /// <summary>
    /// A null entry yields null, which the device-list builder skips.
    /// </summary>
    private static string? FormatMlfbStringET200SP(BaseET200SPStarterFilterResult? listEntry, CultureInfo culture)
    {
        if (listEntry == null)
        {
            return null;
        }

        // Placeholders are MLFB, rated current, breaking capacity and voltage; the voltage's unit
        // is part of this format rather than added by a unit helper.
        var formatString = "{0} (In = {1}, Icu = {2}, U = {3} V)";

        var mlfbString = CreateMlfbDisplayStringET200SP(culture, formatString,
            listEntry.Mlfb, listEntry.RatedCurrent, listEntry.BreakingCapacity, listEntry.Voltage);

        return mlfbString;
    }
    
    private static string CreateMlfbDisplayStringET200SP(CultureInfo culture, string formatString,
        string mlfb, double ratedCurrent, double breakingCapIcu, int voltage)
    {
        var inTxt = ResultListHelper.GetCurrentStringWithUnit(culture, ratedCurrent);
        var icuTxt = ResultListHelper.GetKiloAmpereStringWithUnit(culture, breakingCapIcu);
        // The voltage is written as a plain culture-formatted integer, since the format string
        // already supplies " V".
        var voltageTxt = voltage.ToString(culture);
        var mlfbTxt = string.Format(culture, formatString,
            Siemens.Dalrilin.CPD.Common.Mlfb.Format(mlfb), inTxt, icuTxt, voltageTxt);

        return mlfbTxt;
    }
}
