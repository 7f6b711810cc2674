/*
 * Narrows a list of PPU order numbers to those matching the current 808DA filter model, then hands
 * the rest to the base search-text filter. A criterion set to None is skipped, while the
 * axis-count check always applies.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data
{
    internal class ArticleFilter : ArticleFilterBase
    {
        private readonly ISinumerik808DataProvider _dataProvider;

        private readonly IUpdateHandler _updateHandler;

        public ArticleFilter(
            ISinumerik808DataProvider dataProvider,
            IUpdateHandler updateHandler) : base(dataProvider)
        {
            _dataProvider = dataProvider;
            _updateHandler = updateHandler;
        }

        public override IEnumerable<string> FilterItems(IEnumerable<string> items, string searchText)
        {
            // The model is read once per call; the Where clauses are lazy, so the data provider is
            // only queried when the result is enumerated.
            var model = _updateHandler.GetFilterModel808DA();
            if (model.ApplicationArea != Model.ApplicationArea.None)
            {
                items = items.Where(p => _dataProvider.PpuApplicationArea(p) == model.ApplicationArea);
            }

            if (model.MountingPosition != Model.MountingPosition.None)
            {
                items = items.Where(p => _dataProvider.PpuMountingPosition(p) == model.MountingPosition);
            }

            if (model.Layout != Model.Layout.None)
            {
                items = items.Where(p => _dataProvider.PpuLayout(p) == model.Layout);
            }

            // A PPU stays only if it supports at least the model's total axis count; for example,
            // a maximum of 4 against a required 5 drops it.
            items = items.Where(p => _dataProvider.MaximumAxisCount(p) >= model.TotalAxisCount);
            return base.FilterItems(items, searchText);
        }
    }
}
