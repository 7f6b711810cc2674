/*
 * Immutable record of catalogue data for a voltage sensing module: identifying strings, the 24 V
 * electronics current consumption, the DriveCliq port rated current and optional dimensions. The
 * two current values are non-nullable SZDouble, unlike the dimensions.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule;

public record VoltageSensingModuleData
{
    public string? OrderNumber { get; init; }

    public string? ShortOptions { get; init; }

    public string? SeriesName { get; init; }

    public string? Name { get; init; }

    public string? Description { get; init; }

    public SZDouble ElectronicsCurrentConsumption24V { get; init; }

    public SZDouble DriveCliqPortRatedCurrent { get; init; }

    public SZDouble? Width { get; init; }

    public SZDouble? Height { get; init; }

    public SZDouble? Depth { get; init; }
}
