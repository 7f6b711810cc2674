using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Mediator notification that is raised whenever the components of an dc link have changed.
/// </summary>
/// <param name="Graph">The graph in we are currently working</param>
/// <param name="DcLinkId">Id of the dc link</param>
public sealed record DcLinkComponentChange(IGraph Graph,
                                    string DcLinkId) : GraphChangeBase(Graph)
{
    /// <summary>Axes that were added to the dc link during the drive connection list generation</summary>
    public IEnumerable<string> AddedAxes { get; init; } = Enumerable.Empty<string>();

    /// <summary>Axes that were removed from the dc link during the drive connection list generation</summary>
    public IEnumerable<string> RemovedAxes { get; init; } = Enumerable.Empty<string>();

    /// <summary>Converters that were added to the dc link during the drive connection list generation</summary>
    public IEnumerable<string> AddedConverters { get; init; } = Enumerable.Empty<string>();
}
