using System;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Supplies the input of a search service to a <see cref="ControllerStateMachine{TSearchService,TServiceInputData,TServiceOutputData}"/>
/// and receives its state, progress and result.
/// </summary>
public interface IControllerStrategy<out TServiceInputData, TServiceOutputData>
{
    /// <summary>Raised when the input changed, so the state machine recalculates.</summary>
    event EventHandler InputChanged;

    void RegisterForEvents();

    void UnregisterFromEvents();

    ValidationState GetStateOfInputs();

    TServiceInputData GetInputData();

    void SetSearchServiceState(SearchServiceState state);

    void SetSearchServiceProgress(int progress);

    void SetSearchServiceResult(TServiceOutputData result);
}
