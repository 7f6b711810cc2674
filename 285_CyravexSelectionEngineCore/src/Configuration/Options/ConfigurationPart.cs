namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    /// <summary>
    /// Common base of the options: a new <see cref="Guid" /> per part, its caption text id and the dispose pattern.
    /// </summary>
    public abstract class ConfigurationPart : IConfigurationPart
    {
        protected ConfigurationPart(string textId)
        {
            TextId = textId ?? string.Empty;
            Living[Guid] = new WeakReference<IConfigurationPart>(this);
        }

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, WeakReference<IConfigurationPart>> Living = new();

        /// <summary>The part with this id while it is alive and not disposed (a view model made from an id reads its option so).</summary>
        public static IConfigurationPart FromGuid(Guid guid)
        {
            return Living.TryGetValue(guid, out var reference) && reference.TryGetTarget(out var part) ? part : null;
        }

        public Guid Guid { get; } = Guid.NewGuid();

        public string TextId { get; }

        protected bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Dispose(true);
            IsDisposed = true;
            Living.TryRemove(Guid, out _);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
