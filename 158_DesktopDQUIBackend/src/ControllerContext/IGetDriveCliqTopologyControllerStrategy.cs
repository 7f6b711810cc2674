// The strategy interface of the DQ topology request that 158's controllers hold; missing from the first commit.
using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

namespace Desktop.DQ.UI.Backend.ControllerContext;

/// <summary>
/// Strategy that wraps functionality of GetDriveCliqTopology.
/// </summary>
public interface IGetDriveCliqTopologyControllerStrategy :
    IControllerStrategyResult<GetDriveCliqTopologyResult>,
    IControllerStrategy<GetDriveCliqTopologyInput, GetDriveCliqTopologyResult>
{
}
