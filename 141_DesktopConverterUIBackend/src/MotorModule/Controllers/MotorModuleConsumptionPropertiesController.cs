/*
 * Mirrors the strategy's motor module 24 V consumer list into MotorModuleConsumers and raises
 * OnChanged after each refresh. Initialize subscribes before starting the state machine, so result
 * changes produced as it starts are caught, and Deinitialize undoes both steps in the same order.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;
using Shared.Converter.DomainModel.Common;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers;

public class MotorModuleConsumptionPropertiesController : IController
{
    public event EventHandler? OnChanged;
    private readonly IControllerStrategyWithResult<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>
        _controllerStrategy;

    private readonly IControllerStateMachine _controllerStateMachine;

    /// <summary>
    /// The same list instance is kept for the controller's lifetime and is refilled in place, so
    /// callers holding a reference see every update.
    /// </summary>
    public IList<Converter24VConsumer> MotorModuleConsumers { get; private set; }  =
        new List<Converter24VConsumer>();

    public MotorModuleConsumptionPropertiesController(
        IControllerStrategyWithResult<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult> controllerStrategy,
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

    private void OnResultChanged(object? sender, EventArgs args)
    {
        // Clear then refill: an empty strategy result leaves an empty list, and OnChanged is still
        // raised.
        MotorModuleConsumers.Clear();
        foreach (var consumer in _controllerStrategy.Result.MotorModuleConsumers)
        {
            MotorModuleConsumers.Add(consumer);
        }

        OnChanged?.Invoke(this, EventArgs.Empty);
    }
}
