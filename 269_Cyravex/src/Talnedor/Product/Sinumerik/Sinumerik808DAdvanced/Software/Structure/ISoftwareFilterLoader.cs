using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;

/// <summary>
/// Interface for loading advanced software filters
/// </summary>
internal interface ISoftwareFilterLoader
{
    /// <summary>
    /// Load a list of advanced software filters
    /// </summary>
    IEnumerable<SoftwareFilter> LoadFilters();
}
