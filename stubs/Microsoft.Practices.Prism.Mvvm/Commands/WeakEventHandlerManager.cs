// Stand-in for Prism's Microsoft.Practices.Prism.Commands.WeakEventHandlerManager, written from its callers: a list of
// event handlers held by weak references, so that a command does not keep its subscribers alive.
namespace Microsoft.Practices.Prism.Commands
{
    public static class WeakEventHandlerManager
    {
        /// <summary>Calls each handler still alive with an empty argument and drops those that are gone.</summary>
        public static void CallWeakReferenceHandlers(object sender, List<WeakReference> handlers)
        {
            if (handlers == null) return;

            foreach (var handler in Alive(handlers))
            {
                handler(sender, EventArgs.Empty);
            }
        }

        public static void AddWeakReferenceHandler(ref List<WeakReference> handlers, EventHandler handler, int defaultListSize)
        {
            handlers ??= defaultListSize > 0 ? new List<WeakReference>(defaultListSize) : new List<WeakReference>();
            handlers.Add(new WeakReference(handler));
        }

        public static void RemoveWeakReferenceHandler(List<WeakReference> handlers, EventHandler handler)
        {
            if (handlers == null) return;

            handlers.RemoveAll(reference => reference.Target is not EventHandler existing || existing == handler);
        }

        private static List<EventHandler> Alive(List<WeakReference> handlers)
        {
            handlers.RemoveAll(reference => reference.Target is not EventHandler);
            return handlers.Select(reference => reference.Target).OfType<EventHandler>().ToList();
        }
    }
}
