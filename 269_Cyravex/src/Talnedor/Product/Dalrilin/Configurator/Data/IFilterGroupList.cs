/*
 * Exposes one filter group for main-article selection, one for accessory selection, and a separate
 * sequence of filter options.
 */
using Cyravex.Product.Dalrilin.Configurator.Data;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;
public interface IFilterGroupList
{
    FilterGroup AccessorySelection { get; }

    IEnumerable<FilterOption> AllOptions { get; }

    FilterGroup MainArticleSelection { get; }
}
