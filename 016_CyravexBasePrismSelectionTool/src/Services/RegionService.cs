using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services;
using System;
using System.Linq;

/// <summary>
/// Implementation of the <see cref="IRegionService"/> for the <see cref="RegionChanged"/> event pattern.
/// </summary>
public class RegionService : IRegionService
{
    /// <summary>
    /// Raised whenever a module is hidden or shown manually.
    /// </summary>
    public event EventHandler<RegionChangedEventArgs>? RegionChanged;

    /// <summary>
    /// Maps a region name to the names of its visible modules; a region is present only while it
    /// holds at least one module.
    /// </summary>
    private readonly Dictionary<string, ISet<string>> _activeModules = new();

    protected void OnRegionChanged(string moduleName, string regionName)
    {
        this.RegionChanged?.Invoke(this, new RegionChangedEventArgs
        {
            ModuleId   = moduleName,
            RegionName = regionName
        });
    }

    /// <inheritdoc />
    public void HideModule(string moduleName, string regionName)
    {
        // Hiding in an unknown region is a silent no-op and raises no event.
        if (!_activeModules.TryGetValue(regionName, out var moduleSet))
            return;

        // The event fires only when the module was actually visible, so repeated hides stay quiet.
        if (moduleSet.Remove(moduleName))
            OnRegionChanged(moduleName, regionName);

        // Dropping emptied regions keeps the invariant that every stored set is non-empty.
        if (moduleSet.Count == 0)
            _activeModules.Remove(regionName);
    }

    /// <inheritdoc />
    public bool IsModuleVisible(string moduleName, string regionName)
    {
        if (!_activeModules.TryGetValue(regionName, out var moduleSet))
            return false;

        return moduleSet.Contains(moduleName);
    }

    /// <inheritdoc />
    public void ShowModule(string moduleName, string regionName)
    {
        if (_activeModules.TryGetValue(regionName, out var moduleSet))
        {
            // Unlike hiding, showing raises the event even if the module was already visible.
            moduleSet.Add(moduleName);
            OnRegionChanged(moduleName, regionName);
        }
        else
        {
            _activeModules.Add(regionName, new HashSet<string> { moduleName });
            OnRegionChanged(moduleName, regionName);
        }
    }

    /// <summary>
    /// Gets the currently active modules in the given region
    /// </summary>
    /// <param name="regionName">The region to get the active modules for</param>
    /// <returns>An enumerable containing a names for all active modules in the given region</returns>
    public IEnumerable<string> GetActive(string regionName)
    {
        // A copy is returned so callers can enumerate while modules are shown or hidden.
        if (_activeModules.TryGetValue(regionName, out var regionModules))
            return regionModules.ToList();

        return Enumerable.Empty<string>();
    }
}
