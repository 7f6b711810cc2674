/*
 * Builds a single-choice catalog filter over the product groups of the model's use cases and tests
 * articles against the chosen group. The constructor takes each use case's group key, drops the
 * key "none", removes duplicates and sorts the rest, and wraps each key in a GroupFilterValue that
 * shares the same model for its localized label. IsMatch then compares the selected value's key
 * with the keys of an article's use cases.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog
{
    /// <summary>
    /// GroupFilter.
    /// </summary>
    internal class GroupFilter : ISingleSelectionFilter
    {
        private readonly VdmaCatalogModel _model;

        public GroupFilter(VdmaCatalogModel model)
        {
            _model = model;
            var keys = _model.UseCases
                .Select(u => u.GroupKey)
                .Where(k => k != "none");
            Values = keys
                .Distinct()
                .OrderBy(x => x)
                .Select(x => new GroupFilterValue(model, x))
                .ToList();
        }

        public bool IsMatch(PluginCatalogArticle article, IFilterValue? selection)
        {
            // With no selection, or a value of another type, every article passes.
            if (selection is not GroupFilterValue v) return true;
            // Once a group is chosen, an article that is not a UseCaseCatalogArticle never
            // matches, and a use-case article needs at least one use case in that group.
            return article is UseCaseCatalogArticle c
                   && c.UseCases.Any(u => u.GroupKey == v.GroupKey);
        }

        public string Id => "group";
        public string GetText(CultureInfo culture) => _model.ProgramText("SafetyEvaluation.CatalogFilter.ProductGroup");
        public IEnumerable<IFilterValue> Values { get; }
    }

    internal class GroupFilterValue : IFilterValue
    {
        private readonly VdmaCatalogModel _model;

        public GroupFilterValue(VdmaCatalogModel model, string groupKey)
        {
            this._model = model;
            this.GroupKey = groupKey;
        }

        public string GroupKey { get; }
        public string GetText(CultureInfo culture) => _model.VdmaText(this.GroupKey, culture);
    }
}
