/*
 * Wraps catalog-entry selection in a per-instance entry scope. OnSelected is sealed, so subclasses
 * put their logic in OnSelectedInternal, which runs only after the scope's TryEnter succeeds.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common;

public abstract class CpdCustomPluginCatalogEntry : PluginCatalogEntry
{
    private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new ConcurrentSingleEntryScope();

    protected CpdCustomPluginCatalogEntry(CatalogEntry parent, int position) : base(parent, position)
    {
    }

    public sealed override void OnSelected(IReadOnlyGroup group)
    {
        // A failed TryEnter drops this selection without waiting or queuing it, and the finally
        // block below releases the scope even when the derived handler throws.
        if (!m_ConcurrentSingleEntryScope.TryEnter())
        {
            return;
        }

        try
        {
            OnSelectedInternal(group);
        }
        finally
        {
            m_ConcurrentSingleEntryScope.Leave();
        }
    }

    public abstract void OnSelectedInternal(IReadOnlyGroup group);
}
