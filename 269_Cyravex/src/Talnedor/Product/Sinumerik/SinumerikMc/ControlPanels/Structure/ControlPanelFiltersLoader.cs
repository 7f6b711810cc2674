/*
 * Each call reads the filter resource again through GenericJsonLoader; CatalogDataProviderMc,
 * given this loader, uses only the first ControlPanelFilter returned and fails if there is none.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure
{
    /// <summary>
    /// The following class is meant to load the doc/ControllPanelFilters.json
    /// </summary>
    internal class ControlPanelFiltersLoader : IControlPanelFiltersLoader
    {
        public IEnumerable<ControlPanelFilter> LoadFilter()
        {
            return GenericJsonLoader.LoadItems<ControlPanelFilter>(
                "Cyravex.Tst.Product.Sinumerik.SinumerikMc.ControlPanels.Structure.ControlPanelFilters.json");
        }
    }
}
