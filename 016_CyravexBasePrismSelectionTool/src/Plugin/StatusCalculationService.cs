// The host's status calculation service (049 IStatusCalculationService): keeps the result each rule reported per
// object, hands it to the status processor (rule list, project tree) and tells listeners that the status changed.
using System.Reflection;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// Status of the project tree's objects as the plug-ins' rules and checks report it. A rule's newer result for an
/// object replaces its older one; a pending rule counts as the most severe status until its result arrives.
/// </summary>
public class StatusCalculationService : IStatusCalculationService
{
    /// <summary>
    /// Most severe first, as the violation receiver ranks rule states; a status is the first of these that any of
    /// its messages has.
    /// </summary>
    private static readonly CalculationResultType[] Severity =
    [
        CalculationResultType.Pending, CalculationResultType.CalculationError, CalculationResultType.Error,
        CalculationResultType.UnobtrusiveError, CalculationResultType.Unknown, CalculationResultType.Warning,
        CalculationResultType.Info, CalculationResultType.Inconclusive
    ];

    private sealed class WeakHandler
    {
        public WeakHandler(Delegate handler, Type eventArgsType)
        {
            // A static handler has no target to lose, so it is held as it is.
            Target = handler.Target == null ? null : new WeakReference(handler.Target);
            Static = handler.Target == null ? handler : null;
            Method = handler.Method;
            EventArgsType = eventArgsType;
        }

        public Type EventArgsType { get; }
        public MethodInfo Method { get; }
        public Delegate? Static { get; }
        public WeakReference? Target { get; }

        public bool IsAlive => Static != null || Target!.IsAlive;

        public bool Matches(Delegate handler) => Method == handler.Method &&
                                                 (Static != null ? handler.Target == null : ReferenceEquals(Target!.Target, handler.Target));
    }

    private readonly ISolutionGraph _graph;
    private readonly IPluginGraphAccessorFactory _accessorFactory;
    private readonly ILocaleAppComponent _locale;
    private readonly ILocaleTextService _localeTextService;
    private readonly IRuleViolationsInformationService _ruleViolationsInformationService;
    private readonly IStatusProcessor _statusProcessor;

    private readonly object _lock = new();
    private readonly List<IStatusUpdateListener> _listeners = [];
    /// <summary>Per object id the results per rule; a null result marks the rule as pending.</summary>
    private readonly Dictionary<string, Dictionary<Guid, CalculationResult?>> _results = [];
    private readonly List<WeakHandler> _weakHandlers = [];

    public StatusCalculationService(IStatusProcessor statusProcessor, ISolutionGraph graph, IPluginGraphAccessorFactory accessorFactory,
        ILocaleTextService localeTextService, ILocaleAppComponent locale, IRuleViolationsInformationService ruleViolationsInformationService)
    {
        _statusProcessor = statusProcessor;
        _graph = graph;
        _accessorFactory = accessorFactory;
        _localeTextService = localeTextService;
        _locale = locale;
        _ruleViolationsInformationService = ruleViolationsInformationService;
    }

    public IEnumerable<StatusMessage> GetMessages(string objectId)
    {
        return GetAccessor(objectId) switch
        {
            IReadOnlyDevice device => GetMessages(device),
            IReadOnlyGroup group => GetMessages(group),
            var source => GetStoredMessages(objectId, source)
        };
    }

    public IEnumerable<StatusMessage> GetMessages(IReadOnlyDevice device)
    {
        // The device's own messages, then those reported for its articles.
        return GetMessagesDirect(device).Concat(device.GetAllArticles().SelectMany(article => GetStoredMessages(article.Id, article))).ToList();
    }

    public IEnumerable<StatusMessage> GetMessages(IReadOnlyGroup group)
    {
        return GetMessagesDirect(group)
            .Concat(group.GetDevices().SelectMany(GetMessages))
            .Concat(group.GetGroups().SelectMany(GetMessages))
            .ToList();
    }

    public IEnumerable<StatusMessage> GetMessagesDirect(string objectId)
    {
        var source = GetAccessor(objectId);
        return source is IReadOnlyDevice device ? GetMessagesDirect(device) : GetStoredMessages(objectId, source);
    }

    public IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyDevice device)
    {
        var messages = GetStoredMessages(device.Id, device).ToList();
        // The 24-volt network check keeps its result on the device itself.
        if (device is IReadOnlyDeviceImplementation { Device: not null })
        {
            messages.AddRange(Dc24VoltStatus.GetMessages(device, _ruleViolationsInformationService));
        }

        return messages;
    }

    public IEnumerable<StatusMessage> GetMessagesDirect(IReadOnlyGroup group)
    {
        return GetStoredMessages(group.Id, group).ToList();
    }

    public CalculationResultType GetStatus(IReadOnlyDevice device) => GetStatus(GetMessages(device));

    public CalculationResultType GetStatus(IReadOnlyGroup group) => GetStatus(GetMessages(group));

    public void UpdateResult(string objectId, Guid ruleId, CalculationResult result)
    {
        if (objectId == null || result == null)
        {
            return;
        }

        Store(objectId, ruleId, result);
        _statusProcessor.SendCalculationResultsInternal([new StatusCalculationResultUpdate { ObjectId = objectId, CalculationId = ruleId, Result = result }]);
        RaiseStatusChanged();
    }

    public void SetPending(string objectId, Guid ruleId)
    {
        if (objectId == null)
        {
            return;
        }

        Store(objectId, ruleId, null);
        _statusProcessor.SendPendingViolation(objectId, null, ruleId.ToString());
        RaiseStatusChanged();
    }

    public void RegisterListener(IStatusUpdateListener listener)
    {
        lock (_lock)
        {
            if (listener != null && !_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }
    }

    public void UnregisterListener(IStatusUpdateListener listener)
    {
        lock (_lock)
        {
            _listeners.Remove(listener);
        }
    }

    public void RegisterWeak<TEventArgs>(EventHandler<TEventArgs> handler) where TEventArgs : EventArgs
    {
        if (handler == null)
        {
            return;
        }

        lock (_lock)
        {
            _weakHandlers.Add(new WeakHandler(handler, typeof(TEventArgs)));
        }
    }

    public void UnregisterWeak<TEventArgs>(EventHandler<TEventArgs> handler) where TEventArgs : EventArgs
    {
        lock (_lock)
        {
            _weakHandlers.RemoveAll(weakHandler => !weakHandler.IsAlive || weakHandler.Matches(handler));
        }
    }

    private void Store(string objectId, Guid ruleId, CalculationResult? result)
    {
        lock (_lock)
        {
            if (!_results.TryGetValue(objectId, out var results))
            {
                _results[objectId] = results = [];
            }

            results[ruleId] = result;
        }
    }

    private IReadOnlyAccessor? GetAccessor(string objectId)
    {
        Identifiable? identifiable = _graph.GetIdentifiable<Device>(objectId);
        identifiable ??= _graph.GetIdentifiable<Project>(objectId);
        return identifiable == null ? null : _accessorFactory.CreateAccessor(identifiable);
    }

    private IEnumerable<StatusMessage> GetStoredMessages(string objectId, IReadOnlyAccessor? source)
    {
        List<KeyValuePair<Guid, CalculationResult?>> results;
        lock (_lock)
        {
            if (objectId == null || !_results.TryGetValue(objectId, out var stored))
            {
                return [];
            }

            results = stored.ToList();
        }

        // An Ok result (or one with nothing to report) leaves no message.
        return results
            .Where(result => result.Value == null || (result.Value.ResultType != CalculationResultType.Ok && result.Value.ResultType != CalculationResultType.None))
            .Select(result => result.Value == null
                ? new StatusMessage(string.Empty, CalculationResultType.Pending, result.Key.ToString(), source, null)
                : new StatusMessage(Format(result.Value.NameTextId, result.Value.NameFormatStringParameters), result.Value.ResultType, result.Key.ToString(), source, null))
            .ToList();
    }

    private static CalculationResultType GetStatus(IEnumerable<StatusMessage> messages)
    {
        var types = messages.Select(message => message.ResultType).ToHashSet();
        return Severity.FirstOrDefault(types.Contains, CalculationResultType.Ok);
    }

    /// <summary>
    /// The text of the id in the current culture, formatted with the parameters; the id itself when it has no text.
    /// </summary>
    private string Format(string textId, object[] parameters)
    {
        var text = textId == null ? null : _localeTextService.GetText(textId, _locale.CurrentCulture, EditionsFilterMode.Use);
        if (text == null)
        {
            return textId ?? string.Empty;
        }

        if (parameters == null || parameters.Length == 0)
        {
            return text;
        }

        try
        {
            return string.Format(text, parameters);
        }
        catch (FormatException)
        {
            return text;
        }
    }

    private void RaiseStatusChanged()
    {
        List<IStatusUpdateListener> listeners;
        List<WeakHandler> handlers;
        lock (_lock)
        {
            _weakHandlers.RemoveAll(handler => !handler.IsAlive);
            listeners = _listeners.ToList();
            handlers = _weakHandlers.ToList();
        }

        foreach (var listener in listeners)
        {
            listener.OnStatusChanged();
        }

        foreach (var handler in handlers)
        {
            var target = handler.Target?.Target;
            if (handler.Static == null && target == null)
            {
                continue;
            }

            // Handlers of plain EventArgs get EventArgs.Empty; a derived type is created through its parameterless
            // constructor.
            var args = handler.EventArgsType == typeof(EventArgs) ? EventArgs.Empty : Activator.CreateInstance(handler.EventArgsType);
            handler.Method.Invoke(target, [this, args]);
        }
    }
}
