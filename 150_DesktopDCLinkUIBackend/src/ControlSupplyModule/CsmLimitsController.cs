/*
 * Exposes the derated output current taken from the CSM data result. Initialize subscribes to the
 * strategy's ResultChanged before initializing the state machine, so any result delivered during
 * that step reaches the handler. It then reads the current result once. Deinitialize undoes both
 * steps.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule;

public sealed class CsmLimitsController : ICsmLimitsController
{
    private readonly ICsmDataControllerStrategy _controllerStrategy;
    private readonly ControllerStateMachine<ISS_GetCsmData, GetCsmDataInput, GetCsmDataResult> _getCsmDataStateMachine;

    public double DeratedOutputCurrent { get; private set; }

    public event EventHandler? DataChanged;

    public CsmLimitsController(
        ICsmDataControllerStrategy controllerStrategy,
        ISS_GetCsmData getCsmData,
        ISizerLogging logging)
    {
        _controllerStrategy = controllerStrategy;
        // When logging is null, the state machine receives a null logger.
        _getCsmDataStateMachine = new(getCsmData, controllerStrategy, logging?.GetLogger("Controller"));
    }

    public void Initialize()
    {
        _controllerStrategy.ResultChanged += OnResultChanged;
        _getCsmDataStateMachine.Initialize();
        // Publishes the value that exists now, which is NaN if no result has arrived yet, and
        // raises DataChanged once even without a new result.
        OnResultChanged(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
        _controllerStrategy.ResultChanged -= OnResultChanged;
        _getCsmDataStateMachine.Deinitialize();
    }

    private void OnResultChanged(object? sender, EventArgs e)
    {
        // A missing result gives NaN instead of zero, so "no data" stays separate from a real
        // value.
        DeratedOutputCurrent = _controllerStrategy.Result?.DeratedOutputCurrent ?? double.NaN;
        DataChanged?.Invoke(this, EventArgs.Empty);
    }
}
