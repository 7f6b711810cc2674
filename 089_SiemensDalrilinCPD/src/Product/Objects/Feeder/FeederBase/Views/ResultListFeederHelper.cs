/*
 * Builds the result-list text for a configured feeder that is either UL or IEC. The overload range
 * and coordination type come from the feeder's initial configuration, if one exists. Device texts
 * come from FormatDeviceProperties, and the switching devices depend on the start type through
 * GetSwitchingMlfbs. The fuse appears in the protector text for IEC, but in separate fuse fields
 * for UL. All values are collected in StarterListEntryTextArgs and assembled by
 * ResultListHelper.Create.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListFeederHelper
{
    public static string Convert(ICpdFeeder listEntry, CultureInfo culture)
    {
        string? startText = listEntry switch
        {
            IFeederUl => "StarterListEntryRangeText",
            IFeederIec => "StarterListEntryRangeTextIec",
            _ => null
        };
        
        // When there is no initial configuration, these zero defaults make GetOverloadText return
        // an empty range, because it needs both bounds above zero.
        var overloadSettingUpperCurrentDouble = 0.0;
        var overloadSettingLowerCurrentDouble = 0.0;
        var coordinationType = CpdCoordinationType.None;
        
        var initialFeederConfiguration = listEntry.InitialFeederConfiguration;
        if (initialFeederConfiguration != null)
        {
            overloadSettingUpperCurrentDouble = initialFeederConfiguration.OverloadRangeUpper;
            overloadSettingLowerCurrentDouble = initialFeederConfiguration.OverloadRangeLower;
            coordinationType = initialFeederConfiguration.CoordinationType;
        }

        string? fuseOperatingClass = null;
        // An IEC fuse class is shown only for fused protection, and only when the class is
        // non-empty and not "none" in any letter case.
        if (listEntry is IFeederIec)
        {
            if (listEntry.ProtectionType == ProtectionType.Fused && !string.IsNullOrEmpty(listEntry.FuseDevice?.FuseOperatingClass) && !string.Equals(listEntry.FuseDevice.FuseOperatingClass, "none", StringComparison.OrdinalIgnoreCase))
            {
                fuseOperatingClass = listEntry.FuseDevice.FuseOperatingClass;
            }
        }

        // Returns exactly three entries in this order: main, second and wye/star switching device.
        var switchingMlfbs = GetSwitchingMlfbs(listEntry);
        
        var loadFeederParameters = new StarterListEntryTextArgs
        {
            StartText = TextProvider.GetText(startText, culture),
            OverloadSettingLowerCurrent = overloadSettingLowerCurrentDouble,
            OverloadSettingUpperCurrent = overloadSettingUpperCurrentDouble,
            ShortCircuitProtectionMlfb = ResultListHelper.FormatShortCircuitProtector(listEntry.ShortCircuitProtectionDevice, culture, fuseOperatingClass),
            ShortCircuitLimiterMlfb = FormatDeviceProperties(listEntry.ShortCircuitLimiterDevice),
            SwitchingMlfb = switchingMlfbs[0],
            SwitchingMlfb2 = switchingMlfbs[1],
            SwitchingWyeMlfb = switchingMlfbs[2],
            OverloadProtectionMlfb = FormatDeviceProperties(listEntry.OverloadProtectionDevice),
            CoordinationType = coordinationType,
            ShortCircuitCurrentRating = listEntry.LoadFeederShortCircuitCurrentRating.GetInt(Unit.Ampere)
        };

        // Overload class is set only for IEC feeders; UL feeders keep the default value.
        if (listEntry is IFeederIec iecFeeder)
            loadFeederParameters.OverloadClass = iecFeeder.OverloadClass;
        
        // Only used for SCPD-L
        if (listEntry is IFeederUl feederUl && 
            feederUl.ProtectionType == ProtectionType.Fused &&
            feederUl.Fuse != null)
        {
            loadFeederParameters.FuseOperatingClass = feederUl.Fuse.FuseOperatingClass;
            loadFeederParameters.FuseCurrent = feederUl.Fuse.FuseCurrent?.GetDouble(Unit.Ampere) ?? 0.0;
        }

        return ResultListHelper.Create(loadFeederParameters, culture);
    }

    /// <summary>
    /// Entries with no device remain empty strings, so the device list drops them. Direct and soft
    /// starters fill only the main slot, and reversing starters fill main and reversing. Star-delta
    /// fills main, delta and star, in that order. A None start type leaves all three empty, and any
    /// other value throws NotSupportedException.
    /// </summary>
    private static List<string> GetSwitchingMlfbs(ICpdFeeder listEntry)
    {
        var switchingMlfbStr = string.Empty;
        var switchingMlfbStr2 = string.Empty;
        var switchingMlfbStr3 = string.Empty;

        switch (listEntry.StartType)
        {
            case StartType.Direct:
            case StartType.SoftStarter:
                switchingMlfbStr = FormatDeviceProperties(listEntry.GetMainContactor());
                break;

            case StartType.Reversing:
                switchingMlfbStr = FormatDeviceProperties(listEntry.GetMainContactor());
                switchingMlfbStr2 = FormatDeviceProperties(listEntry.GetReversingContactor());
                break;

            case StartType.StarDelta:
                switchingMlfbStr = FormatDeviceProperties(listEntry.GetMainContactor());
                switchingMlfbStr2 = FormatDeviceProperties(listEntry.GetDeltaContactor());
                switchingMlfbStr3 = FormatDeviceProperties(listEntry.GetStarContactor());
                break;

            case StartType.None:
                break;

            default:
                throw new NotSupportedException();
        }
        
        var switchingMlfbs = new List<string> {switchingMlfbStr, switchingMlfbStr2, switchingMlfbStr3};
        return switchingMlfbs;
    }

    /// <summary>
    /// Null properties give null. A size that is empty or "none" in any case is left out, and then
    /// the order number is returned without formatting; otherwise it is formatted and followed by
    /// the size in parentheses.
    /// </summary>
    private static string? FormatDeviceProperties(ICpdFeederDeviceProperties? properties)
    {
        if (properties == null) return null;

        if (!string.IsNullOrEmpty(properties.DeviceSize) && 
            !string.Equals(properties.DeviceSize, "none", StringComparison.OrdinalIgnoreCase))
        {
            var size = properties.DeviceSize;
            return Siemens.Dalrilin.CPD.Common.Mlfb.Format(properties.OrderNumber) + " (" + size + ")";
        }
        return properties.OrderNumber;
    }
}
