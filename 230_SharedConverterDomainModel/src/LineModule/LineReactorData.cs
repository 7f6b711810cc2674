/*
 * Immutable record of catalogue data for a line reactor: identifying strings, optional SZDouble
 * width, height and depth, and a free-text comment.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule;

public record LineReactorData
{
    public string? OrderNumber { get; init; }

    public string? ShortOptions { get; init; }

    public string? SeriesName { get; init; }

    public SZDouble? Width { get; init; }

    public SZDouble? Height { get; init; }

    public SZDouble? Depth { get; init; }

    public string? Comment { get; init; }
}
