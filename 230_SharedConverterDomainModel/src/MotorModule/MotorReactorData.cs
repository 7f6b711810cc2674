/*
 * Immutable record describing a motor reactor by order number, options, series, rated current and
 * optional dimensions, with value equality generated from these members.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.MotorModule;

public record MotorReactorData
{
    public string OrderNumber { get; init; }

    public string ShortOptions { get; init; }

    public string SeriesName { get; init; }

    public SZDouble RatedCurrent { get; init; }

    public SZDouble? Width { get; init; }

    public SZDouble? Height { get; init; }

    public SZDouble? Depth { get; init; }
}
