/*
 * Watches a control unit and the components assigned to it, and raises InputChanged once after
 * each batch of notifications. Register subscribes the control unit's parent group and the control
 * unit itself. It also subscribes each assigned axis with its motor module, frequency converter,
 * motor and alien motor, and each assigned line module. The dictionary and the set record what was
 * subscribed, so subscriptions can later be removed per axis or per module. A control-unit
 * notification rebuilds all component subscriptions, and an axis notification rebuilds that axis's
 * subscriptions from its current components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.Infrastructure.Broker.EventManagers.MultiAxis;

internal sealed class EndpointCollectionEventManager : IEventSubscriptionManager, IChangeNotifiable
{
    private readonly IReadOnlyProject _project;
    /// <summary>
    /// Resolved once from cuId in the constructor and used as the source of assigned axes and line
    /// modules on every rebuild.
    /// </summary>
    private readonly IReadonlyControlUnitAdapter _cuAdapter;
    private readonly IChangeObserver _changeObserver;

    /// <summary>
    /// Maps each axis id to the component ids subscribed for it. Unsubscribing therefore uses the
    /// ids that were actually registered, even after the axis's components have changed.
    /// </summary>
    private readonly Dictionary<string, AxisComponents> _axes;
    private readonly HashSet<string> _lineModules;

    public event EventHandler? InputChanged;

    private readonly HashSet<int> _controlElectronicsGroupNotifications = [90007];
    private readonly HashSet<int> _controlUnitNotifications = [90100];

    private readonly HashSet<int> _axisNotifications = [20008];
    private readonly HashSet<int> _cableNotifications = [50010];

    /// <summary>
    /// Motor modules, frequency converters and line modules share the same notification code.
    /// </summary>
    private readonly HashSet<int> _motorModuleNotifications = [40001];
    private readonly HashSet<int> _freqConvNotifications = [40001];
    private readonly HashSet<int> _lineModuleNotifications = [40001];
    private readonly HashSet<int> _motorNotifications = [30011];
    private readonly HashSet<int> _alienMotorNotifications = [31010];

    public EndpointCollectionEventManager(string cuId, IReadOnlyProject project,
        IChangeObserver changeObserver)
    {
        _project = project;
        _cuAdapter = _project.ControlElectronics.GetControlUnit(cuId);
        _changeObserver = changeObserver;
        _axes = [];
        _lineModules = [];
    }

    public void Register()
    {
        Register(_cuAdapter.ParentId, _controlElectronicsGroupNotifications);
        Register(_cuAdapter.Id, _controlUnitNotifications);

        RegisterAssignedComponents();
    }

    public void Unregister()
    {
        // UnRegisterAll also drops the control unit and group subscriptions, so both bookkeeping
        // collections are cleared to match.
        _changeObserver.UnRegisterAll(this);
        _axes.Clear();
        _lineModules.Clear();
    }

    private void RegisterAssignedComponents()
    {
        RegisterAxes();
        RegisterLineModules();
    }

    private void UnregisterAssignedComponents()
    {
        UnregisterAxes();
        UnregisterLineModules();
    }

    private void RegisterAxes()
    {
        foreach (var axisId in _cuAdapter.GetAxisPropertyContainers().Select(x => x.ItemId))
        {
            RegisterAxis(axisId);
        }
    }

    private void RegisterAxis(string axisId)
    {
        var axis = _project.GetAxis(axisId);
        // Axes not found in the project are neither subscribed nor recorded in _axes.
        if (axis == null)
        {
            return;
        }

        var components = new AxisComponents(
            MotorModuleId: axis.GetMotorModule()?.Id,
            FreqConvId: axis.GetFrequencyConverter()?.Id,
            MotorId: axis.GetMotor()?.Id,
            AlienMotorId: axis.GetAlienMotor()?.Id
        );

        Register(axisId, _axisNotifications);
        Register(axisId, _cableNotifications);

        RegisterAxisComponents(components);
        // Dictionary.Add throws on a duplicate id, so an axis must be unregistered before it is
        // registered again, as Notify does.
        _axes.Add(axisId, components);
    }

    private void UnregisterAxis(string axisId)
    {
        // Ids not recorded in _axes are ignored.
        if (_axes.TryGetValue(axisId, out var components))
        {
            UnregisterAxisComponents(components);
            Unregister(axisId);
            _axes.Remove(axisId);
        }
    }

    private void UnregisterAxes()
    {
        foreach (var axisId in _axes.Keys)
        {
            UnregisterAxis(axisId);
        }
    }

    private void RegisterAxisComponents(AxisComponents components)
    {
        // A component the axis lacks yields a null id, which Register skips, so no subscription is
        // made for it.
        Register(components.MotorModuleId, _motorModuleNotifications);
        Register(components.FreqConvId, _freqConvNotifications);
        Register(components.MotorId, _motorNotifications);
        Register(components.AlienMotorId, _alienMotorNotifications);
    }

    private void UnregisterAxisComponents(AxisComponents components)
    {
        Unregister(components.MotorModuleId);
        Unregister(components.FreqConvId);
        Unregister(components.MotorId);
        Unregister(components.AlienMotorId);
    }

    private void RegisterLineModules()
    {
        foreach (var lineModuleId in _cuAdapter.GetLineModulePropertyContainers().Select(x => x.ItemId))
        {
            Register(lineModuleId, _lineModuleNotifications);
            _lineModules.Add(lineModuleId);
        }
    }

    private void UnregisterLineModules()
    {
        foreach (var lineModuleId in _lineModules)
        {
            Unregister(lineModuleId);
        }

        // Cleared after the loop, because removing entries while enumerating the HashSet would
        // throw.
        _lineModules.Clear();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // A change on the control unit means its assignments may differ. All axis and line module
        // subscriptions are therefore rebuilt before the per-axis pass.
        if (notifications.ContainsAnyNotifications([_controlUnitNotifications.First()]))
        {
            UnregisterAssignedComponents();
            RegisterAssignedComponents();
        }

        // Each axis reported under the axis code is resubscribed with its current components. An
        // axis that is no longer in the project ends up only removed.
        foreach (var axisId in notifications.CollectObjectIds(_axisNotifications.First()))
        {
            UnregisterAxis(axisId);
            RegisterAxis(axisId);
        }

        // Raised once per batch, whatever codes the batch contained.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void Register(string? objectId, HashSet<int> notifications)
    {
        // Null or empty ids are ignored, so optional component ids can be passed straight through.
        if (!string.IsNullOrEmpty(objectId))
        {
            _changeObserver.Register(this, objectId, notifications);
        }
    }

    private void Unregister(string? objectId)
    {
        if (!string.IsNullOrEmpty(objectId))
        {
            _changeObserver.UnRegister(this, objectId);
        }
    }

    private sealed record AxisComponents(string? MotorModuleId, string? FreqConvId, string? MotorId, string? AlienMotorId);
}
