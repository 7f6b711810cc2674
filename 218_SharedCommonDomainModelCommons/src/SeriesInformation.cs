using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// A product series as the product filters show it: its name and all the database series ids
/// that carry this name.
/// </summary>
public sealed class SeriesInformation(string seriesName, List<int> seriesIds)
{
    public string SeriesName { get; } = seriesName;

    public List<int> SeriesIds { get; } = seriesIds ?? new List<int>();
}
