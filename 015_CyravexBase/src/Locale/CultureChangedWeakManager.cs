// Written from its callers (049 ArticlePrice, SiosInfo, ProgramText, ArticleText): hands the culture change of the locale
// component on to handlers that it holds only weakly, so that short-lived text objects do not stay alive through the
// long-lived component.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Cyravex.Base.Locale;

public static class CultureChangedWeakManager
{
    private static readonly ConditionalWeakTable<ILocaleAppComponent, Listener> Listeners = new();

    public static void AddHandler(ILocaleAppComponent source, EventHandler<CultureEventArgs> handler)
    {
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(handler);
        Listeners.GetValue(source, s => new Listener(s)).Add(handler);
    }

    public static void RemoveHandler(ILocaleAppComponent source, EventHandler<CultureEventArgs> handler)
    {
        if (source != null && handler != null && Listeners.TryGetValue(source, out var listener))
        {
            listener.Remove(handler);
        }
    }

    private sealed class Listener
    {
        private readonly List<(WeakReference Target, MethodInfo Method, EventHandler<CultureEventArgs> Static)> _handlers = new();

        public Listener(ILocaleAppComponent source)
        {
            source.CultureChanged += OnCultureChanged;
        }

        public void Add(EventHandler<CultureEventArgs> handler)
        {
            lock (_handlers)
            {
                // A static handler has no target to hold weakly and is kept as it is.
                _handlers.Add(handler.Target == null ? (null, null, handler) : (new WeakReference(handler.Target), handler.Method, null));
            }
        }

        public void Remove(EventHandler<CultureEventArgs> handler)
        {
            lock (_handlers)
            {
                _handlers.RemoveAll(h => h.Static == handler || (h.Target != null && ReferenceEquals(h.Target.Target, handler.Target) && h.Method == handler.Method));
            }
        }

        private void OnCultureChanged(object sender, CultureEventArgs e)
        {
            List<(WeakReference Target, MethodInfo Method, EventHandler<CultureEventArgs> Static)> handlers;
            lock (_handlers)
            {
                // Handlers whose target was collected are dropped.
                _handlers.RemoveAll(h => h.Target != null && !h.Target.IsAlive);
                handlers = _handlers.ToList();
            }

            foreach (var (target, method, staticHandler) in handlers)
            {
                if (staticHandler != null)
                {
                    staticHandler(sender, e);
                }
                else if (target.Target is { } alive)
                {
                    method.Invoke(alive, new object[] { sender, e });
                }
            }
        }
    }
}
