/*
 * Catalog grouping that lists the use cases of one VDMA catalog model that pass a given predicate.
 * Its label is the model's program text for the given id. Children are built lazily. Matching use
 * cases are grouped by NameKey, and each group becomes one UseCaseCatalogArticle. The article's
 * position is the group's index and its part number comes from the group's first use case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class SubsystemGrouping : PluginCatalogGrouping
{
    private readonly Func<UseCase, bool> _filter;
    private readonly string _id;
    private readonly VdmaCatalogModel _model;
    private readonly IVdmaCatalogSelector _selector;

    public SubsystemGrouping(
        CatalogEntry parent,
        int position,
        VdmaCatalogModel model,
        string id,
        Func<UseCase, bool> filter,
        IVdmaCatalogSelector selector)
        : base(parent, position)
    {
        _model = model;
        _id = id;
        _filter = filter;
        _selector = selector;
    }

    public override IEnumerable<PluginCatalogEntry> GetChildren()
    {
        return GetVdmaChildren();
    }

    public override string GetText(CultureInfo culture)
    {
        return _model.ProgramText(_id);
    }

    private IEnumerable<PluginCatalogEntry> GetVdmaChildren()
    {
        // Example: use cases A (key x), B (key y) and C (key x) all pass the filter. GroupBy keeps
        // first-appearance order, so this gives article x at index 0 holding A and C, and article
        // y at index 1 holding B. The query is deferred and runs again on each enumeration.
        return _model.UseCases.Where(_filter).GroupBy(u => u.NameKey).Select(
            (g, i) => new UseCaseCatalogArticle(this, g.First().PartNumber, g, i, _model, _selector));
    }
}
