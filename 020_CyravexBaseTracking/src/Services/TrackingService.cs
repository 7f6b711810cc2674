/*
 * Turns model changes and state transitions into tracking events. The constructor subscribes to
 * state-machine changes, which keep the last portal or project module state. It also attaches
 * itself as an observer of the change-tracking manager. Each change notification is routed by
 * runtime type to a handler, which for additions only builds a create event with the remembered
 * state and passes it to the subclass's TrackEvent. Dispose detaches the observer.
 */
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Tracking.Models;
using Cyravex.Base.Tracking.Models.Device;
using Cyravex.Base.Tracking.Models.Device.Create;
using Cyravex.Base.Tracking.Models.PageReady;
using Cyravex.Base.Tracking.Models.Project;
using Cyravex.Base.Tracking.Models.Project.Create;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.ServiceLocation;
using Cyravex.State;
using System.Collections.Specialized;

namespace Cyravex.Base.Tracking.Services;

public abstract class TrackingService : ITrackingService, IObserver, IDisposable
{
    /// <summary>
    /// Null until a portal or project state arrives; until then, events carry a null state and an
    /// empty app module.
    /// </summary>
    private ApplicationModuleSelectedState _moduleSelectedState;
    private readonly IChangeTrackingService _changeTrackingService;

    private Dictionary<Type, Action<object, NotifyCollectionChangedAction>> _type2TrackingFunction;
    /// <summary>
    /// Built lazily on first use; lookups use the exact runtime type, so subclasses of Device,
    /// Solution or ExtensibleGroup do not match.
    /// </summary>
    private Dictionary<Type, Action<object, NotifyCollectionChangedAction>> Type2TrackingFunction
    {
        get
        {
            return _type2TrackingFunction ??= new Dictionary<Type, Action<object, NotifyCollectionChangedAction>>()
            {
                { typeof(Device), (identifiable, action) => TrackDevice((Device)identifiable, action) },
                { typeof(Solution), (identifiable, action) => TrackSolution((Solution)identifiable, action) },
                { typeof(ExtensibleGroup), (identifiable, action) => TrackExtensibleGroup((ExtensibleGroup)identifiable, action) }
            };
        }

    }

    protected TrackingService(IChangeTrackingService changeTrackingService)
    {
        _changeTrackingService = changeTrackingService;
        ServiceLocator.Current.GetInstance<IStateMachineClientApplication>().Subscribe<IState>(TrackStateChange);
        // If the manager is null, no change notifications are observed.
        _changeTrackingService.Manager?.Attach(this);
    }

    public abstract void TrackEvent(Models.Tracking tracking);

    void IObserver.ObserverSubjectUpdated(object sender, object arg)
    {
        // The sender must be a sequence of sequences; anything else is ignored.
        if (sender is not IEnumerable<IEnumerable<object>> updatedElements)
        {
            return;
        }

        foreach (var updatedElement in updatedElements)
        {
            var updatedElementList = updatedElement.ToList();

            // Each inner sequence holds the changed object at index 0 and, at index 1, an action
            // whose text parses as a NotifyCollectionChangedAction. E.g. "Add" on a Device gives a
            // device create event, while "Remove" parses but the handlers ignore it.
            if (Type2TrackingFunction.ContainsKey(updatedElementList[0].GetType()) 
                && Enum.TryParse(updatedElementList[1]?.ToString(), out NotifyCollectionChangedAction action))
            {
                Type2TrackingFunction[updatedElementList[0].GetType()].Invoke(updatedElementList[0], action);
            }
        }
    }

    private void TrackSolution(Solution solution, NotifyCollectionChangedAction action)
    {
        if (action == NotifyCollectionChangedAction.Add)
        {
            TrackEvent(new CreateProjectTracking(new ProjectTrackingData(solution.Id, _moduleSelectedState, _moduleSelectedState?.AppModule ?? string.Empty)));
        }
    }

    private void TrackDevice(Device device, NotifyCollectionChangedAction action)
    {
        if (action == NotifyCollectionChangedAction.Add)
        {
            TrackEvent(new CreateDeviceTracking(new DeviceTrackingData(device.DeviceTypeId, device.Id, _moduleSelectedState, _moduleSelectedState?.AppModule ?? string.Empty)));
        }
    }

    private void TrackExtensibleGroup(ExtensibleGroup extensibleGroup, NotifyCollectionChangedAction action)
    {
        // Only groups of this one type id are tracked as devices, and the type id is sent as the
        // technical device name.
        if (extensibleGroup.GroupTypeId == "6c3a48c2-66f1-11e7-9598-0800200c9a66" && action == NotifyCollectionChangedAction.Add)
        {
            TrackEvent(new CreateDeviceTracking(new DeviceTrackingData(extensibleGroup.GroupTypeId, extensibleGroup.Id, _moduleSelectedState, _moduleSelectedState?.AppModule ?? string.Empty)));
        }
    }

    private void TrackStateChange(IState state)
    {
        // Any other state, such as a dialog state, leaves the remembered state unchanged.
        if (state is ModuleInPortalSelectedState or ModuleInProjectSelectedState)
        {
            _moduleSelectedState = state as ApplicationModuleSelectedState;
        }
    }

    public virtual void Dispose()
    {
        _changeTrackingService.Manager?.Detach(this);
    }
}
