/*
 * Forwards command placement lookups for a location id directly to the plugin repository.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginCommandProvider(IPluginRepository repository) : IPluginCommandProvider
{
    public IEnumerable<PluginCommandPlacement> GetCommandsFor(Guid location)
    {
        return repository.GetCommandsFor(location);
    }
}
