/*
 * Immutable record that carries converter identity, options and cooling data as init-only
 * properties, with value-based equality across all of them.
 */
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.DCLink.DomainServices.Interfaces.DomainClasses;

public sealed record ConverterDataForDcLinkDimSpec
{
    /// <summary>
    /// Strings default to empty rather than null when an initializer omits them.
    /// </summary>
    public string OrderNumber { get; init; } = string.Empty;
    public string ShortOptions { get; init; } = string.Empty;
    public int SeriesId { get; init; }
    public CoolingMethod CoolingMethod { get; init; }
    public string FrameSize { get; init; } = string.Empty;
}
