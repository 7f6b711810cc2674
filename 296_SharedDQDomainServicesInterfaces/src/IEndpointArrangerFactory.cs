using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Creates the endpoint arranger that suits a control unit, for generation or for visualization.
/// </summary>
public interface IEndpointArrangerFactory
{
    IEndpointArranger? CreateForTopologyGeneration(DriveCliqEndpoint? controlUnit, IDQArrangementInfoProvider arrangementInfoProvider);

    IEndpointArranger? CreateForVisualization(DriveCliqEndpoint? controlUnit, IDQArrangementInfoProvider arrangementInfoProvider);
}
