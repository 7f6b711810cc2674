/*
 * Assembles the shared result-list text from StarterListEntryTextArgs and supplies the unit and
 * device formatting the other result-list helpers use. Create collects optional information parts
 * such as overload range, fuse, coordination type, overload class, short-circuit rating, extra
 * info and connection, each empty when its inputs are not set. It drops empty parts and joins the
 * rest with commas. The device list joins the non-empty device texts with " + ", and the number of
 * devices decides whether the list comes before or after the information line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

internal static class ResultListHelper
{
    public static string Create(StarterListEntryTextArgs? args, CultureInfo culture)
    {
        // A null argument set gives an empty string rather than an exception.
        if (args == null)
        {
            return string.Empty;
        }

        var overloadText = GetOverloadText(args, culture);
        var fuseText = GetFuseText(args, culture);

        var deviceList        = GetDeviceListText(args, out var isMultiDevice);
        var coordinationType  = GetCoordinationTypeText(args, culture);
        var overloadClass     = GetOverloadClass(args);
        var ratedShortCircuit = GetShortCircuitCurrentRating(args, culture);
        var connectionType    = GetConnectionType(args, culture);

        // The information parts appear in this fixed order, and empty ones are filtered out, so no
        // stray commas remain.
        var lines = new[]
        {
            overloadText, fuseText, coordinationType, overloadClass, ratedShortCircuit, args.AdditionalInfo, connectionType
        }.Where(i => !string.IsNullOrEmpty(i));
        var additionalInfo    = string.Join(", ", lines);

       // With one device or none, the device text comes first, for example "X\r\nClass 10". With
       // several, the information line leads and the joined device list follows after CRLF.
       if (!isMultiDevice) return $"{deviceList}\r\n{additionalInfo}";

        return $"{additionalInfo}\r\n{deviceList}";
    }

    public static string CreateMlfbDisplayString(CultureInfo culture, string deviceSize, string mlfb, double ratedCurrent, double breakingCapIcu)
    {
        var inTxt = GetCurrentStringWithUnit(culture, ratedCurrent);
        var icuTxt = GetKiloAmpereStringWithUnit(culture, breakingCapIcu);
        mlfb = Siemens.Dalrilin.CPD.Common.Mlfb.Format(mlfb);
        
        return string.Create(culture, $"{mlfb} (In = {inTxt}, Icu = {icuTxt}, {deviceSize})");
    }
    
    public static string CreateMlfbDisplayStringNoIcu(CultureInfo culture, string deviceSize, string mlfb, double ratedCurrent)
    {
        var inTxt = GetCurrentStringWithUnit(culture, ratedCurrent);
        mlfb = Siemens.Dalrilin.CPD.Common.Mlfb.Format(mlfb);
        
        return string.Create(culture, $"{mlfb} (In = {inTxt}, {deviceSize})");
    }

    /// <summary>
    /// Values above 1000 A are converted to kA. For example, 1250 becomes a kA value, while exactly
    /// 1000 stays in amperes.
    /// </summary>
    public static string GetCurrentStringWithUnit(CultureInfo culture, double current)
    {
        if (current > 1000)
        {
            return ValueWithUnit.Create(current, Unit.Ampere).AsUnit(Unit.KiloAmpere).ToString(culture) + " kA";
        }

        return ValueWithUnit.Create(current, Unit.Ampere).ToString(culture) + " A";
    }

    /// <summary>
    /// The input must already be in kA; no conversion is done.
    /// </summary>
    public static string GetKiloAmpereStringWithUnit(CultureInfo culture, double current) => ValueWithUnit.Create(current, Unit.KiloAmpere).ToString(culture) + " kA";

    public static string GetVoltageStringWithUnit(CultureInfo culture, int voltage)
    {
        return ValueWithUnit.Create(voltage, Unit.Volt).ToString(culture) + " V";
    }

    public static string? FormatShortCircuitProtector(ICpdFeederDeviceProperties? deviceProperties, CultureInfo culture, string? additionalDeviceProperties)
    {
        if (deviceProperties == null) return null;
        return FormatShortCircuitProtector(deviceProperties.OrderNumber, deviceProperties.DeviceSize, culture, additionalDeviceProperties);
    }

    /// <summary>
    /// An empty or null MLFB gives null. Otherwise the formatted MLFB is followed by an optional
    /// parenthesized list: rated current, then the extra properties, then the device size. An
    /// output might read "MLFB (In = 16 A, gG, 2)". If there are no properties, the parentheses are
    /// omitted.
    /// </summary>
    public static string? FormatShortCircuitProtector(string? mlfb, string? deviceSize, CultureInfo culture, string? additionalDeviceProperties = null)
    {
        if (string.IsNullOrEmpty(mlfb)) return null;

        mlfb = Siemens.Dalrilin.CPD.Common.Mlfb.Format(mlfb);
        var sb = new StringBuilder();
        sb.Append(mlfb);
        
        // The rated current is read from the formatted MLFB. Any SystemException during that read
        // is treated as zero, which simply leaves out the "In =" part.
        double ratedCurrent;
        try
        {
            ratedCurrent = BaseDeviceData.GetRatedCurrentFromMlfb(mlfb);
        }
        catch (SystemException)
        {
            ratedCurrent = 0;
        }
        var properties = new List<string>();
        if (ratedCurrent > 0)
        {
            properties.Add(string.Create(culture, $"In = {GetCurrentStringWithUnit(culture, ratedCurrent)}"));
        }

        if (!string.IsNullOrEmpty(additionalDeviceProperties))
            properties.Add(additionalDeviceProperties);
        
        // Only device size (frame size) is added to the output
        if (!string.IsNullOrEmpty(deviceSize) &&
            !deviceSize.Equals("none", StringComparison.OrdinalIgnoreCase))
        {
            // Only MLFBs starting with "3VA" get the localized frame-size label before the size;
            // all others show the bare size.
            if (mlfb.StartsWith("3VA"))
            {
                // Frame size abbreviated is added in front of the device size
                var frameSizeAbbreviated = TextProvider.GetText("FrameSizeAbbreviated", culture);
                properties.Add(frameSizeAbbreviated + " = " + deviceSize);
            }
            else
            {
                properties.Add(deviceSize);
            }
        }

        if (properties.Count > 0)
        {
            sb.Append($" ({string.Join(", ", properties)})");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Devices appear in protection, limiter, switching, second switching, wye and overload order.
    /// Empty entries are skipped, and a second switching device equal to the first is skipped as
    /// well. isMultiDevice is true only when more than one entry remains.
    /// </summary>
    public static string GetDeviceListText(StarterListEntryTextArgs args, out bool isMultiDevice)
    {
        var devices = new List<string?>();
        var list = devices;
        if (!string.IsNullOrEmpty(args.ShortCircuitProtectionMlfb))
            list.Add(args.ShortCircuitProtectionMlfb);
        if (!string.IsNullOrEmpty(args.ShortCircuitLimiterMlfb))
            list.Add(args.ShortCircuitLimiterMlfb);
        if (!string.IsNullOrEmpty(args.SwitchingMlfb))
            list.Add(args.SwitchingMlfb);
        if (!string.IsNullOrEmpty(args.SwitchingMlfb2) && args.SwitchingMlfb2 != args.SwitchingMlfb)
            list.Add(args.SwitchingMlfb2);
        if (!string.IsNullOrEmpty(args.SwitchingWyeMlfb))
            list.Add(args.SwitchingWyeMlfb);
        if (!string.IsNullOrEmpty(args.OverloadProtectionMlfb))
            list.Add(args.OverloadProtectionMlfb);
        isMultiDevice = list.Count > 1;
        return string.Join(" + ", list);
    }

    /// <summary>
    /// Any type other than None and CoordType1 shows the type 2 text.
    /// </summary>
    private static string GetCoordinationTypeText(StarterListEntryTextArgs args, CultureInfo culture)
    {
        var coordinationTypeStr = string.Empty;
        if (args.CoordinationType != CpdCoordinationType.None)
            coordinationTypeStr = TextProvider.GetText("CoordinationType", culture) + " " +
                                  (args.CoordinationType == CpdCoordinationType.CoordType1
                                      ? TextProvider.GetText("CoordType1", culture)
                                      : TextProvider.GetText("CoordType2", culture));

        return coordinationTypeStr;
    }

    /// <summary>
    /// Both bounds must be above zero. The range, such as "0.55 .. 0.8" in the culture's number
    /// format, is inserted as {0} into StartText, so StartText must be a format string when a range
    /// exists.
    /// </summary>
    private static string GetOverloadText(StarterListEntryTextArgs args, CultureInfo culture)
    {
        var overloadTextStr = string.Empty;

        if (args.OverloadSettingLowerCurrent > 0 &&
            args.OverloadSettingUpperCurrent > 0)
        {
            overloadTextStr = string.Format(culture, "{0} .. {1}", args.OverloadSettingLowerCurrent,
                args.OverloadSettingUpperCurrent);
        }

        var overloadText = string.Empty;
        if (!string.IsNullOrEmpty(overloadTextStr))
        {
            overloadText = string.Format(culture, args.StartText, overloadTextStr);
        }

        return overloadText;
    }

    /// <summary>
    /// The enum's name is used without "Class" in any case; for example, a member named Class10
    /// becomes "Class 10".
    /// </summary>
    private static string GetOverloadClass(StarterListEntryTextArgs? args)
    {
        return args is { OverloadClass: not CpdOverloadClass.None }
            ? $"Class {args.OverloadClass.ToString()?.Replace("Class", "", StringComparison.OrdinalIgnoreCase)}"
            : string.Empty;
    }

    private static string GetConnectionType(StarterListEntryTextArgs? args, CultureInfo culture)
    {
        return !string.IsNullOrEmpty(args?.ConnectionType) ? $"{TextProvider.GetText("Connection", culture)} = {args.ConnectionType}" : string.Empty;
    }

    /// <summary>
    /// Fuse text needs a positive current and a class that is non-empty and not exactly "None"; the
    /// current is always labelled in amperes.
    /// </summary>
    private static string GetFuseText(StarterListEntryTextArgs args, CultureInfo culture)
    {
        var fuseText = string.Empty;
        if (args.FuseCurrent > 0 &&
            !string.IsNullOrEmpty(args.FuseOperatingClass) &&
            args.FuseOperatingClass != "None")
        {
            var fuseTypeStr = FormatFuseType(args.FuseOperatingClass);
            var fuseType = TextProvider.GetText("Fuse", culture) + " " + fuseTypeStr;
            var inText = TextProvider.GetText("In", culture);
            var value = string.Create(culture, $"{inText} = {args.FuseCurrent} A");
            fuseText = fuseType + ", " + value;
        }

        return fuseText;
    }

    /// <summary>
    /// Only the first letter is lowered, and only for classes of two or more characters, so "GG"
    /// becomes "gG" while a one-letter class stays unchanged.
    /// </summary>
    private static string FormatFuseType(string fuseType)
    {
        if (fuseType == "None")
            return string.Empty;
        
        if (fuseType.Length > 1)
        {
            var firstLetter = fuseType[..1].ToLower(CultureInfo.InvariantCulture);
            var restOfString = fuseType[1..];
            return firstLetter + restOfString;
        }
        
        return fuseType;
    }

    /// <summary>
    /// The rating is taken as amperes. A value of zero or below gives no text, and values above
    /// 1000 appear in kA through GetCurrentStringWithUnit.
    /// </summary>
    private static string GetShortCircuitCurrentRating(StarterListEntryTextArgs? args, CultureInfo culture)
    {
        if (args == null || args.ShortCircuitCurrentRating <= 0)
        {
            return string.Empty;
        }

        return string.Create(culture, $"Icu = {GetCurrentStringWithUnit(culture, args.ShortCircuitCurrentRating)}");
    }
}
