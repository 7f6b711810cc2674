/*
 * Turns a device-selector result, either UL or IEC, into one result-list text. The code reads
 * ratings, coordination type and overload class from the result's feeder and formats each device
 * through FormatDevice or the shared short-circuit-protector formatter. It collects these into
 * StarterListEntryTextArgs and lets ResultListHelper.Create assemble the final text. Fuse details
 * take different routes by standard: IEC results attach the fuse class description to the
 * protector text, while UL results put class and current into separate fields.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListDeviceSelectorHelper
{
    public static string Convert(IDeviceSelectorResult listEntry, CultureInfo culture)
    {
        // The key selects the localized format string into which the overload range is inserted;
        // other result types get a null key.
        string? startText = listEntry switch
        {
            UlDeviceSelectorResult => "StarterListEntryRangeText",
            IecDeviceSelectorResult => "StarterListEntryRangeTextIec",
            _ => null,
        };
        
        var listEntryFeeder = listEntry.Feeder;
        var fuseOperatingClass = listEntryFeeder.FuseOperatingClass;
        
        var overloadSettingLowerCurrent = listEntryFeeder.OverloadSettingLowerCurrent;
        var overloadSettingUpperCurrent = listEntryFeeder.OverloadSettingUpperCurrent;
        
        var coordinationType = listEntryFeeder.CoordinationType;
        var loadFeederConfigCpdOverloadClass = listEntryFeeder.OverloadClass;
        // A UL row gives its SCCR in kA, an IEC row in A.
        var shortCircuitCurrentRating = listEntry is UlDeviceSelectorResult ? listEntryFeeder.ShortCircuitCurrentRating * 1000 : listEntryFeeder.ShortCircuitCurrentRating;
        var fuseCurrentValue = listEntryFeeder.FuseRatedCurrent;

        var fuseTypeStr = default(string);
        // For IEC results, a non-zero fuse class is shown as its enum description inside the
        // protector's parentheses; a zero class adds nothing.
        if (listEntry is IecDeviceSelectorResult)
        {
            if(fuseOperatingClass != 0)
                fuseTypeStr = EnumUtility.GetDescription(fuseOperatingClass);
        }
        
        var loadFeederParameters = new StarterListEntryTextArgs
        {
            StartText = TextProvider.GetText(startText, culture),
            OverloadSettingLowerCurrent = overloadSettingLowerCurrent,
            OverloadSettingUpperCurrent = overloadSettingUpperCurrent,
            ShortCircuitProtectionMlfb = ResultListHelper.FormatShortCircuitProtector(listEntry.ShortCircuitProtectionMlfb?.ArticleMlfb,
                listEntry.ShortCircuitProtectionMlfb?.DeviceSize.ToString(), culture, fuseTypeStr),
            ShortCircuitLimiterMlfb = FormatDevice(listEntry.ShortCircuitLimiterMlfb),
            SwitchingMlfb = FormatDevice(listEntry.SwitchingMlfb),
            SwitchingMlfb2 = string.Empty,
            SwitchingWyeMlfb = FormatDevice(listEntry.SwitchingWyeMlfb),
            OverloadProtectionMlfb = FormatDevice(listEntry.OverloadProtectionMlfb),
            CoordinationType = coordinationType,
            OverloadClass = loadFeederConfigCpdOverloadClass,
            ShortCircuitCurrentRating = shortCircuitCurrentRating
        };
        
        // Only used for UL starters
        if (listEntry is UlDeviceSelectorResult && fuseOperatingClass != 0)
        {
            loadFeederParameters.FuseOperatingClass = fuseOperatingClass.ToString();
            loadFeederParameters.FuseCurrent = fuseCurrentValue;
        }
        
        return ResultListHelper.Create(loadFeederParameters, culture);
    }
    
    /// <summary>
    /// Returns null for no device, so it is left out of the device list. Otherwise the MLFB is
    /// formatted and followed by the size in parentheses, but only when a size with non-empty text
    /// exists; without one, the article MLFB is returned without formatting.
    /// </summary>
    private static string? FormatDevice(ComplementedMlfb? complementedMlfb)
    {
        if (complementedMlfb == null)
        {
            return null;
        }

        if (complementedMlfb.DeviceSize != null && !string.IsNullOrEmpty(complementedMlfb.DeviceSize.ToString()))
        {
            return $"{Siemens.Dalrilin.CPD.Common.Mlfb.Format(complementedMlfb.ArticleMlfb)} ({complementedMlfb.DeviceSize})";
        }

        return complementedMlfb.ArticleMlfb;
    }
}
