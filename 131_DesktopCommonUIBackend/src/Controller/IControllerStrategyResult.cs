using System;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Read side of a controller strategy: the state of its search service and the last result.
/// ResultChanged is raised when either changes, so listeners read both.
/// </summary>
public interface IControllerStrategyResult<out TResult>
{
    event EventHandler ResultChanged;

    TResult ServiceResult { get; }

    SearchServiceState ServiceState { get; }

    /// <summary>Progress of the running search in percent (181's base-type list controllers read it).</summary>
    int Progress { get; }
}
