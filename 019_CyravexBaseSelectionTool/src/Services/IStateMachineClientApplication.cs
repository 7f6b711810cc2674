using Cyravex.State;

namespace Cyravex.Base.SelectionTool.Services;

/// <summary>
/// The state machine client of the application layer, whose states are the application and module
/// states (see States); the business layer has its own client, IStateMachineClientBusiness.
/// </summary>
public interface IStateMachineClientApplication : IStateMachineClient
{
}
