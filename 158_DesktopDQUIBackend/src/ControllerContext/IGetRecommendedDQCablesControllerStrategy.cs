using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.ControllerContext;
/// <summary>
/// Strategy that wraps functionality of GetRecommendedDQCables.
/// </summary>
public interface IGetRecommendedDQCablesControllerStrategy :
    IControllerStrategyResult<DriveCliqConnection[]>,
    IControllerStrategy<GetRecommendedDQCablesInput, GetRecommendedDQCablesResult>
{

    /// <summary>
    /// Triggers the controller's <see cref="IControllerStrategy{T,U}.InputChanged"/>s with current input for given connection.
    /// </summary>
    void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> connections, string connectionToUpdate);

    /// <summary>
    /// Triggers the controller's <see cref="IControllerStrategy{T,U}.InputChanged"/>s with current input for all connections.
    /// </summary>
    void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> connections);
}
