namespace Cyravex.Base.Prism.SelectionTool.Services;

using System;

/// <summary>
/// Event arguments pattern for the <see cref="IRegionService.RegionChanged"/> event.
/// </summary>
public class RegionChangedEventArgs : EventArgs
{
    /// <summary>
    /// Gets or sets the module id / name that has been hidden or shown.
    /// </summary>
    public string? ModuleId { get; set; }

    /// <summary>
    /// Gets or sets the region that contained the shown or hidden module.
    /// </summary>
    public string? RegionName { get; set; }
}
