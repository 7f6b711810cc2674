/*
 * Keeps one power-group data pipeline per group id and relays its events to this controller's own
 * listeners. CreateAndInitService builds a strategy context bound to the group, wraps it with the
 * shared service in a state machine, stores both under that group id and initializes the machine.
 * GetServiceResult reads the result held by the group's context. DeInitService removes one group,
 * and Deinitialize removes all of them. Deinitialize leaves both dictionaries null, so any later
 * create, remove or result call throws.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Axis.Infrastructure.Factories;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;
using System.ComponentModel;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

public class PowerGroupServiceController : IPowerGroupServiceController, IController
{
    private readonly IChangeObserver _changeObserver;
    private readonly IProject _project;
    private readonly IDCLink _dcLink;
    private readonly ISS_GetPowerGroupData _service;
    private readonly IAxisDataForDcLinkFactory _axisDataFactory;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
    private ISizerLogger Logger { get; }

    /// <summary>
    /// Both dictionaries are keyed by the same group id and are added to and removed from together,
    /// so an id present in one is present in the other.
    /// </summary>
    private Dictionary<int, GetPowerGroupDataControllerStrategy> _contexts;
    private Dictionary<int, IControllerStateMachine> _strategies;

    public event ProgressChangedEventHandler ProgressChanged;
    public event StateChangedEventHandler StateChanged;
    public IUnitConverter UnitConverter { get; }

    public List<PowerDataUI> PowerData { get; }

    public PowerGroupServiceController(
        IChangeObserver changeObserver,
        IProject project,
        IDCLink dcLink,
        IUnitConverter unitConverter,
        ISS_GetPowerGroupData service,
        IAxisDataForDcLinkFactory axisDataFactory,
        IConverterForDcLinkFactory converterDataForDcLinkFactory,
        ISizerLogger logger)
    {
        _changeObserver = changeObserver;
        _project = project;
        _dcLink = dcLink;
        UnitConverter = unitConverter;
        _service = service;
        _axisDataFactory = axisDataFactory;
        _converterDataForDcLinkFactory = converterDataForDcLinkFactory;

        _contexts = new Dictionary<int, GetPowerGroupDataControllerStrategy>();
        _strategies = new Dictionary<int, IControllerStateMachine>();
        Logger = logger;
        PowerData = new List<PowerDataUI>();
    }

    public void Initialize()
    {
        //nothing to do here for now
    }

    public void Deinitialize()
    {
        // Both dictionaries are null after a first Deinitialize, so this check makes a repeated
        // call do nothing.
        if (_contexts is null || _strategies is null)
        {
            return;
        }

        // Handlers are detached first, so any events raised while the state machines deinitialize
        // are no longer forwarded.
        foreach (var context in _contexts.Values)
        {
            context.ProgressChanged -= Context_ProgressChanged;
            context.StateChanged -= Context_StateChanged;
        }

        foreach (var strategy in _strategies.Values)
        {
            strategy.Deinitialize();
        }

        _contexts = null;
        _strategies = null;
    }

    public void CreateAndInitService(int groupId)
    {
        var context = new GetPowerGroupDataControllerStrategy(_changeObserver, _project, _dcLink, groupId, _axisDataFactory, _converterDataForDcLinkFactory);
        var strategy = new ControllerStateMachine<ISS_GetPowerGroupData, GetPowerGroupDataInput, GetPowerGroupDataResult>(_service, context, Logger);
        context.ProgressChanged += Context_ProgressChanged;
        context.StateChanged += Context_StateChanged;
        // A group id that is already registered makes this Add throw before either dictionary
        // changes.
        _contexts.Add(groupId, context);
        _strategies.Add(groupId, strategy);

        // The machine is initialized only after the context is subscribed and stored, so events
        // raised during Initialize are already relayed and the group can be looked up.
        strategy.Initialize();
    }

    public void DeInitService(int groupId)
    {
        // An unknown group id throws KeyNotFoundException here, before any state has changed.
        _contexts[groupId].ProgressChanged -= Context_ProgressChanged;
        _contexts[groupId].StateChanged -= Context_StateChanged;

        _strategies[groupId].Deinitialize();

        _contexts.Remove(groupId);
        _strategies.Remove(groupId);
    }

    private void Context_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // The original sender, the group's context, is passed on, so subscribers can tell which
        // group reported.
        ProgressChanged?.Invoke(sender, e);
    }

    private void Context_StateChanged(object sender, StateChangedEventArgs e)
    {
        StateChanged?.Invoke(sender, e);
    }

    public GetPowerGroupDataResult GetServiceResult(int groupId)
    {
        // Returns whatever the context currently holds, which may not be final while the service
        // is still running.
        return _contexts[groupId].Result;
    }
}
