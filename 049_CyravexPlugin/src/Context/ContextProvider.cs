/*
 * Holds plugin context values keyed by Guid and raises ContextChanged when they change. The
 * selected device is never stored as data. The constructor registers it as an IndirectValue, so
 * each read asks the state machine again and wraps the result in a read-only accessor. Callers can
 * change other keys through SetContextValue. Selected-device changes are reported only when the
 * state machine publishes a SelectionState.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ServiceLocation;

namespace Cyravex.Plugin.Context;

public class ContextChangedEventArgs(Guid contextValue, object? oldValue, object? newValue) : EventArgs {
    public object? OldValue { get; } = oldValue;
    public object? NewValue { get; } = newValue;
    public Guid ContextValue { get; } = contextValue;
}

internal class ContextProvider : IContextProvider {
    private readonly object _lock = new();
    private readonly Dictionary<Guid, object> _values = new();
    private readonly IStateMachineClientBusiness _stateMachine;
    /// <summary>
    /// Holds the last reported selected device, so the next SelectionState event can give it as
    /// OldValue.
    /// </summary>
    private object? _previousSelectedDevice;

    public ContextProvider() {
        _stateMachine = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        _values[ContextValues.SelectedDevice] = new IndirectValue(GetSelectedDevice);

        // Captures the starting device before subscribing, so the first SelectionState event has a
        // real previous value.
        _previousSelectedDevice = GetContextValue(ContextValues.SelectedDevice);
        _stateMachine.Subscribe<Cyravex.State.IState>(OnStateChanged);
    }

    public event EventHandler<ContextChangedEventArgs>? ContextChanged;

    /// <summary>
    /// The event fires even when the new value equals the old one. For example, setting a key to 5
    /// and then to 5 again raises two events, both with old 5 and new 5.
    /// </summary>
    public void SetContextValue(Guid contextValue, object? newValue) {
        if(contextValue == ContextValues.SelectedDevice) {
            throw new InvalidOperationException("Can not change selected device");
        }
        
        // GetContextValue takes the same lock, which works because C# locks are reentrant on one
        // thread. Handlers run while the lock is held.
        lock(_lock) {
            var previousValue = GetContextValue(contextValue);
            _values[contextValue] = newValue;

            ContextChanged?.Invoke(this, new ContextChangedEventArgs(contextValue, previousValue, newValue));
        }
    }
    
    /// <summary>
    /// Unlike SetContextValue, removal raises no ContextChanged event.
    /// </summary>
    public void RemoveContextValue(Guid contextValue) {
        if(contextValue == ContextValues.SelectedDevice) {
            throw new InvalidOperationException("Can not remove selected device");
        }
        
        lock(_lock) {
            if(_values.ContainsKey(contextValue)) {
                _values.Remove(contextValue);
            }
        }
    }

    /// <summary>
    /// A missing key and a key stored as null both return null, so callers can't tell them apart.
    /// </summary>
    public object? GetContextValue(Guid contextValue) {
        lock(_lock) {
            if(!_values.ContainsKey(contextValue)) {
                return null;
            }

            var value = _values[contextValue];
            return value is IndirectValue indirectValue ? indirectValue.Get() : value;
        }
    }
    
    /// <summary>
    /// Returns null when the state machine reports no selection. Otherwise it builds a fresh
    /// read-only accessor on each call.
    /// </summary>
    private IReadOnlyAccessor? GetSelectedDevice() {
        var rawContextValue = _stateMachine.GetSelectedDevice();
        if(rawContextValue is null) {
            return null;
        }

        var graphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
        return ServiceLocator.Current.GetInstance<IGraphAccessorFactory>().ReadOnly(graphAccessorServices, rawContextValue);
    }

    private void OnStateChanged(Cyravex.State.IState state) {
        if(state is not SelectionState) {
            return;
        }
        
        var selectedDevice = GetContextValue(ContextValues.SelectedDevice);
        ContextChanged?.Invoke(this, new ContextChangedEventArgs(ContextValues.SelectedDevice, _previousSelectedDevice, selectedDevice));
        _previousSelectedDevice = selectedDevice;
    }

    private sealed class IndirectValue(Func<object?> getter) {
        public object? Get() {
            return getter();
        }
    }
}
