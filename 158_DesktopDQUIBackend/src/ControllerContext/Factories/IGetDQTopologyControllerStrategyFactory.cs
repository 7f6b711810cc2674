using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

/// <summary>
/// Provides methods for creation of strategies that call getting DQ Topology.
/// </summary>
public interface IGetDQTopologyControllerStrategyFactory
{
    /// <summary>
    /// Creates an <see cref="IGetDriveCliqTopologyControllerStrategy"/>.
    /// </summary>
    /// <returns>The created <see cref="IGetDriveCliqTopologyControllerStrategy"/> along with its corresponding <see cref="IControllerStateMachine"/>.</returns>
    public (IGetDriveCliqTopologyControllerStrategy strategy, IControllerStateMachine stateMachine) Create(string deviceId);
}
