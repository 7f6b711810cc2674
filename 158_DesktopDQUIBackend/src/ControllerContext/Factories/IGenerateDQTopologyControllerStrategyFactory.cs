using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

/// <summary>
/// Provides methods for creation of strategies that call DQ Topology generation.
/// </summary>
public interface IGenerateDQTopologyControllerStrategyFactory
{
    /// <summary>
    /// Creates an <see cref="IGenerateTopologyControllerStrategy"/>.
    /// </summary>
    /// <returns>The created <see cref="IGenerateTopologyControllerStrategy"/> along with its corresponding <see cref="IControllerStateMachine"/>.</returns>
    public (IGenerateTopologyControllerStrategy strategy, IControllerStateMachine stateMachine) Create(string deviceId);
}
