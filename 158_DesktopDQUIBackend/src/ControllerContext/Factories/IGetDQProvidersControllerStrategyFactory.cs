using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

/// <summary>
///     Provides methods for creation of strategies that call DQ Provider service.
/// </summary>
public interface IGetDQProvidersControllerStrategyFactory
{
    /// <summary>
    ///     Creates an <see cref="IGetDriveCliqProvidersControllerStrategy" />.
    /// </summary>
    /// <returns>
    ///     The created <see cref="IGetDriveCliqProvidersControllerStrategy" /> along with its corresponding
    ///     <see cref="IControllerStateMachine" />.
    /// </returns>
    public (IGetDriveCliqProvidersControllerStrategy strategy, IControllerStateMachine stateMachine) Create();

}
