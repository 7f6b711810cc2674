using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

/// <summary>
/// Provides methods for creation of strategies that call GetRecommendedDQCables service.
/// </summary>
public interface IGetRecommendedDQCablesControllerStrategyFactory
{
    /// <summary>
    /// Creates an <see cref="IGetRecommendedDQCablesControllerStrategy"/>.
    /// </summary>
    /// <returns>The created <see cref="IGetRecommendedDQCablesControllerStrategy"/> along with its corresponding <see cref="IControllerStateMachine"/>.</returns>
    public (IGetRecommendedDQCablesControllerStrategy strategy, IControllerStateMachine stateMachine) Create(string deviceId);
}
