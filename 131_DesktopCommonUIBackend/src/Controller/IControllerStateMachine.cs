namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// A state machine that runs a search service for a controller strategy (see ControllerStateMachine);
/// controllers only start and stop it.
/// </summary>
public interface IControllerStateMachine : IController
{
}
