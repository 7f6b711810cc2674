/*
 * Provides lazy, thread-safe loading of a single cached value. The first Load or Cache access
 * calls the subclass's GetContent under a lock, trims the result when its type allows, and marks
 * it loaded. Clear resets it so the next access loads again.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    public abstract class ThreadsafeCache<TCache>
    {
        #region Fields

        private readonly object _lock = new object();

        private TCache _cache;
        /// <summary>
        /// Checked once outside the lock as a fast path and again inside it, so only one thread
        /// runs GetContent.
        /// </summary>
        private bool _loaded;

        #endregion

        #region Properties

        public TCache Cache
        {
            get
            {
                Load();
                return _cache;
            }
        }

        #endregion

        #region Methods

        public virtual void Clear()
        {
            lock (_lock)
            {
                _loaded = false;
                _cache = default;
            }
        }

        public void Load()
        {
            if (_loaded)
                return;

            lock (_lock)
            {
                if (_loaded)
                    return;

                // If GetContent throws, _loaded stays false and the next access tries again.
                _cache = GetContent();
                TrimCache();
                _loaded = true;
            }
        }

        private void TrimCache()
        {
            // Looks for a public parameterless TrimExcess on the declared TCache type. Interface
            // types such as IDictionary have none, so nothing is invoked for them.
            var method = typeof(TCache).GetMethods(BindingFlags.Instance | BindingFlags.Public)
                                       .FirstOrDefault(m => m.Name == "TrimExcess" && m.GetParameters().Length == 0);
            method?.Invoke(_cache, null);
        }

        public void LoadAsync()
        {
            // Returns at once. Exceptions from Load stay inside the started task and are not seen
            // by the caller.
            Task.Factory.StartNew(Load, TaskCreationOptions.LongRunning)
                .ConfigureAwait(false);
        }

        protected abstract TCache GetContent();

        #endregion
    }
}
