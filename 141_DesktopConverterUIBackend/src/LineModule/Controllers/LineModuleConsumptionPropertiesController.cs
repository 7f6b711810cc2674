/*
 * Mirrors the latest result of a line-module consumers strategy into three public properties and
 * raises OnChanged after each update. Initialize attaches to ResultChanged and then starts the
 * state machine. Deinitialize detaches before stopping the machine, so no result handler runs
 * after teardown.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;
using Shared.Converter.DomainModel.Common;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public class LineModuleConsumptionPropertiesController : IController
{
    public event EventHandler OnChanged;

    public Shared.Common.DomainModel.Commons.Enums.LineModule LineModuleType { get; private set; }

    public IList<Converter24VConsumer> LineModuleConsumers { get; private set; } = [];
    public IList<Converter24VConsumer> AimConsumers { get; private set; } = [];

    private readonly IControllerStrategyWithResult<GetLineModuleConsumersInput, GetLineModuleConsumersResult> _controllerStrategy;
    private readonly IControllerStateMachine _controllerStateMachine;

    public LineModuleConsumptionPropertiesController(
        IControllerStrategyWithResult<GetLineModuleConsumersInput, GetLineModuleConsumersResult> controllerStrategy,
        IControllerStateMachine controllerStateMachine)
    {
        _controllerStrategy = controllerStrategy;
        _controllerStateMachine = controllerStateMachine;
    }

    public void Initialize()
    {
        _controllerStrategy.ResultChanged += OnResultChanged;
        _controllerStateMachine.Initialize();
    }

    public void Deinitialize()
    {
        _controllerStrategy.ResultChanged -= OnResultChanged;
        _controllerStateMachine.Deinitialize();
    }

    private void OnResultChanged(object sender, EventArgs args)
    {
        // Clear empties the previously assigned lists in place, so any code still holding those
        // references sees them empty. The next lines then take the result's own lists by
        // reference, not copies.
        LineModuleConsumers.Clear();
        AimConsumers.Clear();

        LineModuleConsumers = _controllerStrategy.Result.LineModuleConsumers;
        AimConsumers = _controllerStrategy.Result.AimConsumers;
        LineModuleType = _controllerStrategy.Result.LineModuleType;

        // Raised only after all three properties are set, so handlers see consumers, aim consumers
        // and module type from the same result.
        OnChanged?.Invoke(this, EventArgs.Empty);
    }
}
