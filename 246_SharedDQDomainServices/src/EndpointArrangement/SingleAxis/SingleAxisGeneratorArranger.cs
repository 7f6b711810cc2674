using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.EndpointArrangement.SingleAxis;

/// <summary>
/// This class is for the single axis generator arranger.
/// </summary>
public sealed class SingleAxisGeneratorArranger : SingleAxisVisualizatorArranger {
    /// <summary>
    /// Behaves identically to the visualization arranger. It is a separate type so the factory can
    /// hand out distinct generation and visualization arrangers.
    /// </summary>
    public override IReadOnlyList<DriveCliqEndpoint> Arrange(IEnumerable<DriveCliqEndpoint>? endpoints) {
        return base.Arrange(endpoints);
    }
}
