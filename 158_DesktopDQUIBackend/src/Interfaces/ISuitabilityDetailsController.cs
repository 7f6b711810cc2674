using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.UI.Backend.Suitability;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Controller that Gets suitability details of the DQ topology.
/// </summary>
public interface ISuitabilityDetailsController : IController
{
    /// <summary>
    /// Gets suitability details of the topology based on topology.
    /// </summary>
    IEnumerable<SuitabilityDetail> SuitabilityDetails { get; }

    /// <summary>
    /// Gets unused endpoints of topology.
    /// </summary>
    IEnumerable<DriveCliqEndpoint> UnusedEndpoints { get; }

    /// <summary>
    /// Gets raised when the suitability is update.
    /// </summary>
    event EventHandler SuitabilityUpdated;
}
