using System;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// A controller strategy that keeps the last result of its search service for the controller that owns it;
/// ResultChanged is raised when the state machine hands a new result in.
/// </summary>
public interface IControllerStrategyWithResult<TServiceInputData, TServiceOutputData> : IControllerStrategy<TServiceInputData, TServiceOutputData>
{
    event EventHandler ResultChanged;

    TServiceOutputData Result { get; }
}
