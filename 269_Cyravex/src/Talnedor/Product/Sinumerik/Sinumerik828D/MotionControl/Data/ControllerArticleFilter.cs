/*
 * Keeps only article numbers whose PPU mounting position matches the one chosen in the 828D filter
 * model, then hands the remaining items to the base filter for the search-text pass. The filter
 * model is read from the update handler on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;

sealed class ControllerArticleFilter : ArticleFilterBase
{
    private readonly ISinumerik828DDataProvider _dataProvider;
    private readonly IUpdateHandler _updateHandler;

    public ControllerArticleFilter(ISinumerik828DDataProvider dataProvider, Core.Persistence.IUpdateHandler updateHandler)
        : base(dataProvider)
    {
        _dataProvider = dataProvider;
        _updateHandler = updateHandler;
    }

    public override IEnumerable<string> FilterItems(IEnumerable<string> items, string? searchText)
    {
        var model = _updateHandler.GetFilterModel828D();
        var loader = new GenericJsonLoader();

        // MountingPosition.None means no position was chosen, so the list passes through
        // unchanged. The Where is lazy, so each mounting lookup runs only when the base filter
        // enumerates the items.
        if (model.MountingPosition != MountingPosition.None)
        {
            items = items.Where(p => _dataProvider.PpuMountingPosition(p, loader) == model.MountingPosition);
        }

        return base.FilterItems(items, searchText);
    }
}
