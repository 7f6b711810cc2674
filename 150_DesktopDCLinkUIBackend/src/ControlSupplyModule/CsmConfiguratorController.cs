/*
 * Keeps two derived values for one Csm up to date. The first is the derated output current from
 * the Csm data service. The second is the total 24 V consumption: the consumer groups service
 * result plus the module's own draw from the 24 V network. Each service runs behind its own
 * ControllerStateMachine. Each strategy's ResultChanged event recomputes its value and then raises
 * DataChanged. Initialize computes both values once and attaches the handlers. Deinitialize
 * detaches the handlers and deinitializes both state machines.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.ApplicationServices.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule;

public sealed class CsmConfiguratorController : ICsmConfiguratorController
{
    private readonly IControlSupplyModule _controlSupplyModule;
    private readonly ICsmDataControllerStrategy _csmDataControllerStrategy;
    private readonly ControllerStateMachine<ISS_GetCsmData, GetCsmDataInput, GetCsmDataResult> _getCsmDataStateMachine;
    private readonly ICsmConsumerGroupsControllerStrategy _consumerGroupsControllerStrategy;
    private readonly ControllerStateMachine<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>, Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> _getConsumerGroupsStateMachine;

    public string CsmName => _controlSupplyModule.Name;

    /// <summary>
    /// Stays null until Initialize computes it.
    /// </summary>
    public double? Total24vConsumption { get; private set; }

    /// <summary>
    /// Holds 0 before Initialize runs, and NaN whenever the Csm data strategy has no result.
    /// </summary>
    public double OutputCurrent { get; private set; }

    public event EventHandler? DataChanged;

    public CsmConfiguratorController(
        IControlSupplyModule controlSupplyModule,
        ISS_GetCsmData getCsmDataService,
        ICsmDataControllerStrategy csmDataControllerStrategy,
        IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> getConsumerGroupsService,
        ICsmConsumerGroupsControllerStrategy consumerGroupsControllerStrategy,
        ISizerLogging? logging)
    {
        _controlSupplyModule = controlSupplyModule;

        _csmDataControllerStrategy = csmDataControllerStrategy;
        // Both state machines get a logger named "Controller". With no logging service they get
        // null.
        _getCsmDataStateMachine = new ControllerStateMachine<ISS_GetCsmData, GetCsmDataInput, GetCsmDataResult>(getCsmDataService, csmDataControllerStrategy, logging?.GetLogger("Controller"));

        _consumerGroupsControllerStrategy = consumerGroupsControllerStrategy;
        _getConsumerGroupsStateMachine = new ControllerStateMachine<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>, Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>(getConsumerGroupsService, consumerGroupsControllerStrategy, logging?.GetLogger("Controller"));
    }

    public void Initialize()
    {
        _getCsmDataStateMachine.Initialize();
        // The handler is attached after the state machine initializes, so a result set during that
        // call would not reach OnCsmDataChanged. The explicit updates below read the current
        // results anyway.
        _csmDataControllerStrategy.ResultChanged += OnCsmDataChanged;

        _getConsumerGroupsStateMachine.Initialize();
        _consumerGroupsControllerStrategy.ResultChanged += OnConsumerGroupChanged;

        UpdateOutputCurrent();
        UpdateTotal24VConsumption();

        // A single notification covers both initial values.
        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
        // Handlers are removed before each machine is deinitialized, the reverse of the Initialize
        // order.
        _csmDataControllerStrategy.ResultChanged -= OnCsmDataChanged;
        _getCsmDataStateMachine.Deinitialize();

        _consumerGroupsControllerStrategy.ResultChanged -= OnConsumerGroupChanged;
        _getConsumerGroupsStateMachine.Deinitialize();
    }

    private void OnCsmDataChanged(object? sender, EventArgs e)
    {
        UpdateOutputCurrent();

        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnConsumerGroupChanged(object? sender, EventArgs e)
    {
        UpdateTotal24VConsumption();

        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateOutputCurrent()
    {
        OutputCurrent = _csmDataControllerStrategy.Result?.DeratedOutputCurrent ?? double.NaN;
    }

    private void UpdateTotal24VConsumption()
    {
        // Without a result the list is empty, which makes the Csm share 0.
        var consumers = _consumerGroupsControllerStrategy.Result?.Consumers ?? [];
        // Only an exactly single consumer group counts; zero or several groups give 0. For
        // example, one group consuming 2.5 plus a network draw of 1.0 gives 3.5.
        var csmConsumption = consumers.Length == 1 ? consumers[0].Consumption : 0;
        var csmTo24VConsumption = _controlSupplyModule.GetConsumptionFrom24VNetwork();

        Total24vConsumption = csmConsumption + csmTo24VConsumption;
    }
}
