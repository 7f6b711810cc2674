/*
 * Lists the accessory types it presets, and returns preset accessories for an MLFB given the
 * current selections per type.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
    public interface IAccessoryCalculator
    {
        IEnumerable<string> PreSetAccessoryTypes { get; }
        IEnumerable<string> PreSetAccessories(IDictionary<string, IEnumerable<string>> accessoriesSelections, string mlfb);
    }
}
