/*
 * Registry of callbacks keyed by a target object, kept in two dictionaries: one for plain actions
 * and one for functions that return a notification result. A target holds at most one callback of
 * each kind. GetActions and GetFunctions hand the registered callbacks to whoever raises
 * notifications, and Detach drops both entries of a target.
 */
using Cyravex.Business.SelectionTool.Services;
using Action = System.Action;


namespace Cyravex.Base.Prism.SelectionTool.Services;

public class TransactionNotificationService : ITransactionNotificationService
{
    private readonly IDictionary<object, Action<IList<IEnumerable<object>>>> _registeredActions = new Dictionary<object, Action<IList<IEnumerable<object>>>>();
    private readonly IDictionary<object, Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult>> _registeredFunctions = new Dictionary<object, Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult>>();

    public void Attach(object target, Action<IList<IEnumerable<object>>> action)
    {
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        ArgumentNullException.ThrowIfNull(action, nameof(action));
            
        // A second Attach for the same target is ignored, so the first callback stays registered.
        if (_registeredActions.ContainsKey(target))
        {
            return;
        }

        _registeredActions.Add(target, action);
    }

    public void Attach(object target, Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult> func)
    {
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        ArgumentNullException.ThrowIfNull(func, nameof(func));

        if (_registeredFunctions.ContainsKey(target))
        {
            return;
        }

        _registeredFunctions.Add(target, func);
    }

    public void Detach(object target)
    {
        // A null target is ignored here, while Attach throws for it.
        if (target == null)
        {
            return;
        }

        if (_registeredActions.ContainsKey(target))
        {
            _registeredActions.Remove(target);
        }

        if (_registeredFunctions.ContainsKey(target))
        {
            _registeredFunctions.Remove(target);
        }
    }

    public IEnumerable<Action<IList<IEnumerable<object>>>> GetActions()
    {
        // Returns the dictionary's value view rather than a copy, so an Attach or Detach during
        // enumeration invalidates the enumerator.
        return _registeredActions.Values;
    }

    public IEnumerable<Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult>> GetFunctions()
    {
        return _registeredFunctions.Values;
    }
}
