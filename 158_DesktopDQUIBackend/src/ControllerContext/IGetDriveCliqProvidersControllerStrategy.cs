using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;

namespace Desktop.DQ.UI.Backend.ControllerContext;

/// <summary>
///     Strategy that wraps functionality of GetDriveCliqProviders.
/// </summary>
public interface IGetDriveCliqProvidersControllerStrategy :
    IControllerStrategyResult<GetDriveCliqProvidersResult>,
    IControllerStrategy<GetDriveCliqProvidersInput, GetDriveCliqProvidersResult>
{
    /// <summary>
    ///     Emits service state changes.
    /// </summary>
    event EventHandler<SearchServiceState> ServiceStateChanged;

}
