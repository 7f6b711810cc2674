using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure;

/// <summary>
/// Interface for the control panel filter loader
/// </summary>
internal interface IControlPanelFiltersLoader
{
    /// <summary>
    /// Load the filter for control panels
    /// </summary>
    IEnumerable<ControlPanelFilter> LoadFilter();
}
