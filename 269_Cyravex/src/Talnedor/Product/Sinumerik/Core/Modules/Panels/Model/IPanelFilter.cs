/*
 * Returns the available panels with their accessories and a maximum panel count.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model
{
    internal interface IPanelFilter
    {
        List<PanelWithAccessories> GetPanels();
        int MaximumPanelCount();
    }
}
