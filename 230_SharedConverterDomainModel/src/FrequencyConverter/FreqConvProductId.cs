/*
 * Identifies one frequency converter product by order number, series, short options, cooling
 * method, IP protection, mains phases, mains frequency and reference voltage. An instance comes
 * either from explicit values or from a data-ID string with a fixed character layout, which the
 * private helpers cut apart by position. Equality checks every identifying value; the reference
 * voltage is compared with the Significance library's double comparison instead of exact equality.
 * Clone copies through the value constructor, so no string is parsed again.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Enums;
using CoolingMethod = Shared.Converter.DomainModel.Common.Enums.CoolingMethod;

namespace Shared.Converter.DomainModel.FrequencyConverter;

/// <inheritdoc />
public class FreqConvProductId : EqualityComparerBase<FreqConvProductId>, ICloneable<FreqConvProductId>, IProductDataID, ICloneable<IProductDataID>
{
    /// <inheritdoc />
    public string OrderNumber { get; }
    /// <inheritdoc />
    public int SeriesId { get; }
    /// <inheritdoc />
    public string Series { get; }
    /// <inheritdoc />
    public string ShortOptions { get; }
    /// <inheritdoc />
    public CoolingMethod CoolingMethod { get; }
    /// <inheritdoc />
    public int IpProtection { get; }
    /// <inheritdoc />
    public int MainPhases { get; }
    /// <inheritdoc />
    public int? MainsFrequency { get; }
    /// <inheritdoc />
    public SZDouble ReferenceVoltage { get; }

    /// <inheritdoc />
    public FreqConvProductId(string orderNumber, int seriesId, string seriesName, string shortOptions,
        CoolingMethod coolingMethod, int ipProtection, int mainPhases, int? mainsFrequency, SZDouble referenceVoltage)
    {
        OrderNumber = orderNumber;
        SeriesId = seriesId;
        Series = seriesName;
        ShortOptions = shortOptions;
        CoolingMethod = coolingMethod;
        IpProtection = ipProtection;
        MainPhases = mainPhases;
        MainsFrequency = mainsFrequency;
        ReferenceVoltage = referenceVoltage;
    }

    /// <inheritdoc />
    public FreqConvProductId(string dataId, string seriesName)
    {

        // Each helper reads dataId on its own, so the order of these assignments has no effect on
        // the result. dataId must be at least 44 characters long and must contain a '#' at or
        // after position 21, otherwise Substring throws. A failed TryGet leaves IP protection,
        // main phases or series ID at 0.
        if (TryGetIpProtection(dataId, out int ipProtection))
        {
            IpProtection = ipProtection;
        }

        if (TryGetMainPhases(dataId, out int mainPhases))
        {
            MainPhases = mainPhases;
        }

        OrderNumber = GetOrderNumber(dataId);

        if (TryGetSeriesId(dataId, out int seriesId))
        {
            SeriesId = seriesId;
        }

        // The series name comes from the caller, not from dataId; the numeric series ID is parsed
        // separately.
        Series = seriesName;
        ShortOptions = GetShortOptions(dataId);
        CoolingMethod = GetCoolingMethod(dataId);
        MainsFrequency = GetMainsFrequency(dataId);
        ReferenceVoltage = GetReferenceVoltage(dataId);
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The is-not pattern also rejects null, so no separate null check is needed.
        if (obj is not FreqConvProductId compareProductId)
        {
            return false;
        }

        // String.Equals compares ordinally and treats two nulls as equal.
        if (!String.Equals(OrderNumber, compareProductId.OrderNumber))
        {
            return false;
        }

        if (SeriesId != compareProductId.SeriesId)
        {
            return false;
        }

        if (Series != compareProductId.Series)
        {
            return false;
        }

        if (!String.Equals(ShortOptions, compareProductId.ShortOptions))
        {
            return false;
        }

        if (CoolingMethod != compareProductId.CoolingMethod)
        {
            return false;
        }

        if (IpProtection != compareProductId.IpProtection)
        {
            return false;
        }

        if (MainPhases != compareProductId.MainPhases)
        {
            return false;
        }

        // Nullable comparison: two nulls match, but null against a value does not.
        if (MainsFrequency != compareProductId.MainsFrequency)
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceVoltage, compareProductId.ReferenceVoltage))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Combines the same nine values that Equals compares, in the same order.
        var hashCode = new System.HashCode();
        hashCode.Add(OrderNumber);
        hashCode.Add(SeriesId);
        hashCode.Add(Series);
        hashCode.Add(ShortOptions);
        hashCode.Add(CoolingMethod);
        hashCode.Add(IpProtection);
        hashCode.Add(MainPhases);
        hashCode.Add(MainsFrequency);
        hashCode.Add(ReferenceVoltage);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Explicit implementation, so callers holding an IProductDataID still get a full
    /// FreqConvProductId copy.
    /// </summary>
    IProductDataID ICloneable<IProductDataID>.Clone()
    {
        return Clone();
    }

    /// <inheritdoc />
    public FreqConvProductId Clone()
    {
        return new FreqConvProductId(OrderNumber, SeriesId, Series, ShortOptions, CoolingMethod, IpProtection, MainPhases, MainsFrequency, ReferenceVoltage);
    }

    #region Helper
    private static string GetOrderNumber(string dataId)
    {
        // Positions 0 to 15 form the order number; the range operator throws for strings shorter
        // than 16 characters.
        return dataId[..16];
    }

    private static bool TryGetSeriesId(string dataId, out int seriesId)
    {
        // Five characters starting at position 16; if they are not all digits, TryParse returns
        // false.
        return int.TryParse(dataId.Substring(16, 5), out seriesId);
    }

    private static string GetShortOptions(string dataId)
    {
        var separator = '#';

        var indexOfHash = dataId.IndexOf(separator);

        // Short options run from position 21 up to the first '#'. For a '#' at position 30, that
        // is 30 - 21 = 9 characters.
        return dataId.Substring(21, indexOfHash - 21);
    }

    private static CoolingMethod GetCoolingMethod(string dataId)
    {
        // A single character at position 37; any letter other than the five mapped ones gives
        // UNKNOWN.
        var coolingMethodString = dataId.Substring(37, 1);
        return coolingMethodString switch
        {
            "W" => CoolingMethod.WaterCooling,
            "C" => CoolingMethod.WaterCooledColdPlate,
            "L" => CoolingMethod.AirCooled,
            "P" => CoolingMethod.AirCooledPushThrough,
            "E" => CoolingMethod.SelfVentilated,
            _ => CoolingMethod.UNKNOWN
        };
    }

    private static bool TryGetIpProtection(string dataId, out int ipProtection)
    {
        // Two characters at positions 41 and 42.
        return int.TryParse(dataId.Substring(41, 2), out ipProtection);
    }

    private static bool TryGetMainPhases(string dataId, out int mainPhases)
    {
        // One character at position 43. A '#' there becomes an empty string, TryParse fails and
        // MainPhases stays 0.
        return int.TryParse(dataId.Substring(43, 1).Replace("#", ""), out mainPhases);
    }

    private static int? GetMainsFrequency(string dataId)
    {
        // Reads the last two characters, so this field's position depends on the string length
        // rather than a fixed offset. For example, "##" becomes empty and the method returns null.
        if (!int.TryParse(dataId.Substring(dataId.Length - 2, 2).Replace("#", ""), out int mainsFrequency))
        {
            return null;
        }

        return mainsFrequency;
    }

    private static SZDouble GetReferenceVoltage(string dataId)
    {
        // Positions 38 to 40 with any '#' removed, so "12#" becomes 12. Text that cannot be parsed
        // yields default(SZDouble).
        if (!int.TryParse(dataId.Substring(38, 3).Replace("#", ""), out int referenceVoltage))
        {
            return default;
        }

        return new SZDouble(referenceVoltage);
    }
    #endregion
}
