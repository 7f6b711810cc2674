using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;
/// <summary>
/// Provides methods for creation of strategies that call DQ Cable by config.
/// </summary>
public interface IGetDQCableByConfigControllerStrategyFactory
{
    /// <summary>
    /// Creates an <see cref="IGetDriveCliqCableByConfigControllerStrategy"/>.
    /// </summary>
    /// <returns>The created <see cref="IGetDriveCliqCableByConfigControllerStrategy"/> along with its corresponding <see cref="IControllerStateMachine"/>.</returns>
    public (IGetDriveCliqCableByConfigControllerStrategy strategy, IControllerStateMachine stateMachine) Create();
}
