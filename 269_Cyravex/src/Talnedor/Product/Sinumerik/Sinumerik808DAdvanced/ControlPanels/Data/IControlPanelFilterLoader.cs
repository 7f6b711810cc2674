/*
 * Abstracts filter loading so CatalogDataProvider receives its filter source through the
 * constructor.
 */
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;

internal interface IControlPanelFilterLoader
{
    IEnumerable<ControlPanelFilter> LoadFilter();
}
