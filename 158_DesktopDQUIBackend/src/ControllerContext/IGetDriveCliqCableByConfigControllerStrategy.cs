using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.ControllerContext;
/// <summary>
/// Strategy that wraps functionality of GetDriveCliqCableByConfig.
/// </summary>
public interface IGetDriveCliqCableByConfigControllerStrategy :
    IControllerStrategy<GetDriveCliqCableByConfigInput, GetDriveCliqCableByConfigResult>
{
    /// <summary>
    /// Gets raised when the mandatory or optional cable result changed.
    /// </summary>
    event EventHandler<DriveCliqConnectionConfiguratorEventArgs> ResultChanged;

    /// <summary>
    /// Raises input changed with current input.
    /// </summary>
    void RaiseInputChanged(CableQueryInput cableQueryInput);

    /// <summary>
    /// Returns the result corresponding to input.
    /// </summary>
    /// <param name="type">Mandatory or optional article type.</param>
    GetDriveCliqCableByConfigResult GetResultByType(ArticleAtConnectionType type);
}
