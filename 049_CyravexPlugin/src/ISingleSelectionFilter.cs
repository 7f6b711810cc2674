// ISingleSelectionFilter: a catalog filter of a plug-in whose values are offered for a single choice
// (missing from the first commit; 016's plug-in filter view model reads its text and values).
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Plugin
{
    public interface ISingleSelectionFilter : ICatalogFilter
    {
        string GetText(CultureInfo culture);

        IEnumerable<IFilterValue> Values { get; }
    }
}
