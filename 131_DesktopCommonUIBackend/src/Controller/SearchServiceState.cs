namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// State of the search service that a <see cref="ControllerStateMachine{TSearchService,TServiceInputData,TServiceOutputData}"/> runs.
/// </summary>
public enum SearchServiceState
{
    __Uninitialized__,
    Initial,
    Pending,
    ServiceIsRunning,
    ServiceSucceeded,
    ServiceFailed
}
