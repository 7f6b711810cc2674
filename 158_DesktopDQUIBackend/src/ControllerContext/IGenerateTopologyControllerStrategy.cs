using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.ControllerContext;
/// <summary>
/// Strategy that wraps functionality of GenerateDriveCliqTopology.
/// </summary>
public interface IGenerateTopologyControllerStrategy :
    IControllerStrategyResult<TopologyGeneratorResult>,
    IControllerStrategy<GenerateDriveCliqTopologyInput, GenerateDriveCliqTopologyResult>
{
    /// <summary>
    /// Triggers the controller's <see cref="IControllerStrategy{T,U}.InputChanged"/>s with current input.
    /// </summary>
    void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> existingConnections);
}
