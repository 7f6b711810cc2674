/*
 * Contract producing the plug-in catalog entries derived from the domain.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Factories.DomainFactories;

public interface IDomainCatalogEntryFactory
{
    IEnumerable<PluginCatalogEntry> GetPluginCatalogEntriesFromDomain();
}
