/*
 * Loads periphery items, filters mlfbs by a search text and supplies a tooltip for the disabled
 * state.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery
{
    internal interface IPeripheryContent
    {
        IEnumerable<PeripheryItem> LoadItems();
        IEnumerable<string> Filter(IEnumerable<string> mlfbs, string searchText);
        string DisabledToolTip { get; }
    }
}
