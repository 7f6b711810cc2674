/*
 * Supplies the periphery items available for the currently selected controller. The JSON list is
 * reloaded on every call and trimmed to the entries that carry a maximum count for that
 * controller. Each remaining entry is wrapped in an item that reads its limit from the live
 * selection. Search filtering uses article-filter logic built on localized search text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Periphery;

internal class PeripheryContentOne : IPeripheryContent
{
    private const string FileName = "Cyravex.Tst.Product.Sinumerik.SinumerikOne.Periphery.Structure.Periphery.json";
    private readonly ArticleFilter _articleFilter;
    private readonly IUpdateHandler _updateHandler;

    public PeripheryContentOne(IUpdateHandler updateHandler, ILocalizationService localization)
    {
        _updateHandler = updateHandler;
        var searchTextProvider = new SinumerikSearchTextProvider(localization);
        _articleFilter = new ArticleFilter(searchTextProvider);
    }

    public IEnumerable<PeripheryItem> LoadItems()
    {
        // Loaded again on each call, so removing entries here never changes a shared list.
        var peripheryData = GenericJsonLoader.LoadItems<PeripheryDataOne>(FileName);
        var selectedMcu = _updateHandler.GetFilterModelOne().SelectedPpu;
        // Removes each entry that has no count for the selected controller. If no controller is
        // selected, no entry matches and the result is empty.
        peripheryData.RemoveAll(pd => !pd.McuMaxCounts.Any(m => m.Mlfb.Equals(selectedMcu)));
        // The projection is lazy, so every enumeration builds new item objects.
        return peripheryData.Select(item => new PeripheryItemOne(item, _updateHandler));
    }

    public string DisabledToolTip { get; } = null!;

    public IEnumerable<string> Filter(IEnumerable<string> mlfbs, string searchText)
    {
        return _articleFilter.FilterItems(mlfbs, searchText);
    }
}
