using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// General catalog data of a converter; immutable after construction.
/// </summary>
public abstract class BaseGeneralData : EqualityComparerBase<BaseGeneralData>
{
    /// <summary>
    /// Order number (MLFB) from the frequency converter (e.g. "6SL3310-1GE24-0AA0")
    /// </summary>
    public string OrderNumber { get; }

    /// <summary>
    /// OrderNumber with shortened options (e.g. "6SL3310-1GE24-0AA0" -> "6SL3310-1GE24"). Only used for the LOO-interface.
    /// </summary>
    public string ShortOptions { get; }

    /// <summary>
    /// Tyoe of the power module (e.g. SINAMICS G120)  
    /// </summary>
    public string Series { get; }

    public int SeriesId { get; }

    /// <summary>
    /// Complete device designation including the feature information from the OrderNumber (e.g. "SINAMICS G120C 3AC 480V 4.4A PN FSAA") 
    /// </summary>
    public string SeriesDescription { get; }

    /// <summary>
    /// FSAA to FSJ
    /// </summary>
    public string? FrameSize { get; }

    /// <summary>
    /// Cooling method i.e. direct cooling, indirect cooling, flow convection or air cooling
    /// </summary>
    public CoolingMethod CoolingMethod { get; }

    /// <summary>
    /// Product dimensions (width, height and depth)
    /// </summary>
    public ProductDimensions? ProductDimensions { get; }

    /// <summary>
    /// No null checks are made; strings that are not nullable are assumed to be non-null.
    /// </summary>
    protected BaseGeneralData(string orderNumber, string shortOptions, string series,int seriesId, string seriesDescription, string? frameSize, CoolingMethod coolingMethod, ProductDimensions? productDimensions)
    {
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
        Series = series;
        SeriesId = seriesId;
        SeriesDescription = seriesDescription;
        FrameSize = frameSize;
        CoolingMethod = coolingMethod;
        ProductDimensions = productDimensions;
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not BaseGeneralData generalData)
            return false;

        // String members are compared case-insensitively. For example, "fsaa" equals "FSAA".
        return string.Equals(OrderNumber, generalData.OrderNumber, StringComparison.OrdinalIgnoreCase)
               && string.Equals(ShortOptions, generalData.ShortOptions, StringComparison.OrdinalIgnoreCase)
               && string.Equals(Series, generalData.Series, StringComparison.OrdinalIgnoreCase)
               && SeriesId.Equals(generalData.SeriesId)
               && string.Equals(SeriesDescription, generalData.SeriesDescription, StringComparison.OrdinalIgnoreCase)
               && string.Equals(FrameSize, generalData.FrameSize, StringComparison.OrdinalIgnoreCase)
               && CoolingMethod.Equals(generalData.CoolingMethod)
               && (ProductDimensions?.Equals(generalData.ProductDimensions) ?? generalData.ProductDimensions is null);
    }

    /// <summary>
    /// The string hashes here are case-sensitive, while Equals ignores case.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(OrderNumber, ShortOptions, Series, SeriesId, SeriesDescription, FrameSize, CoolingMethod, ProductDimensions);
}
