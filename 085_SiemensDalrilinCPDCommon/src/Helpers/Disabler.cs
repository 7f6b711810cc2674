/*
 * Tracks disable requests as scope objects held in a concurrent set, and counts as enabled only
 * while that set is empty. Each DisableScope call adds a new scope. Disposing a scope removes it,
 * and ClearDisableScopes or Dispose drops every scope at once.
 */
using System.Collections.Concurrent;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public sealed class Disabler : IDisposable
    {
        /// <summary>
        /// Dictionary used as HashSet, since there is no concurrent hashset.
        /// </summary>
        private readonly ConcurrentDictionary<DisableScopeInternal, object?> m_DisableScopes
            = new();

        public bool IsEnabled => this.m_DisableScopes.IsEmpty;

        public bool IsDisabled => !this.m_DisableScopes.IsEmpty;

        public int DisableCount => this.m_DisableScopes.Count;

        public IDisposable DisableScope()
        {
            var disableScope = new DisableScopeInternal(this);
            this.m_DisableScopes.TryAdd(disableScope, null);
            return disableScope;
        }

        public void ClearDisableScopes()
        {
            // Keys are copied to a list first so each scope can remove itself while the loop runs;
            // Clear then empties whatever is still in the set.
            this.m_DisableScopes.Keys.ToList().ForEach(c => c.Dispose());
            this.m_DisableScopes.Clear();
        }

        public void Dispose()
        {
            ClearDisableScopes();
        }

        private sealed class DisableScopeInternal : IDisposable
        {
            private Disabler? m_Disabler;

            public DisableScopeInternal(Disabler disabler)
            {
                this.m_Disabler = disabler;
            }

            public void Dispose()
            {
                // Nulling the back reference makes a second Dispose do nothing, and a scope
                // disposed after a clear simply finds nothing to remove.
                this.m_Disabler?.m_DisableScopes.TryRemove(this, out _);
                this.m_Disabler = null;
            }
        }
    }
}
