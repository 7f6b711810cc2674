/*
 * Exposes the control unit's inputs and outputs result to the view. The current result is taken
 * from the controller strategy at construction and replaced each time the strategy raises
 * ResultChanged. Initialize hooks that event before starting the state machine, so a result
 * produced during start-up still arrives, and Deinitialize unhooks the event before stopping the
 * state machine.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;
using System;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit;

public sealed class InAndOutputsViewModel : BindableBase, IViewModel
{
    private readonly GetControlUnitInAndOutputsControllerStrategy _controllerStrategy;
    private IControllerStateMachine _getCuInAndOutputsControllerStateMachine;
    private GetControlUnitInAndOutputsResult _inAndOutputs;
    public GetControlUnitInAndOutputsResult InAndOutputs
    {
        get => _inAndOutputs;
        set => SetProperty(ref _inAndOutputs, value);
    }

    public InAndOutputsViewModel(GetControlUnitInAndOutputsControllerStrategy controllerStrategy, IControllerStateMachine getCuInAndOutputsControllerStateMachine)
    {
        _controllerStrategy = controllerStrategy;
        _getCuInAndOutputsControllerStateMachine = getCuInAndOutputsControllerStateMachine;
        // Seeds the property so the view has the strategy's current result before Initialize runs.
        InAndOutputs = _controllerStrategy.Result;
    }
    public void Initialize()
    {
        _controllerStrategy.ResultChanged += OnResultChanged;
        _getCuInAndOutputsControllerStateMachine.Initialize();
    }

    public void Deinitialize()
    {
        _controllerStrategy.ResultChanged -= OnResultChanged;
        _getCuInAndOutputsControllerStateMachine.Deinitialize();
    }

    private void OnResultChanged(object sender, EventArgs e)
    {
        InAndOutputs = _controllerStrategy.Result;
    }
}
