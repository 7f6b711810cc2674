/*
 * Catalog article for one group of use cases that share a NameKey, identified by the first use
 * case's part number. The use cases are copied into a list at construction. The first one supplies
 * the name key for the localized text, and more than one marks the article as having variants.
 * Selecting the article passes the list, the target group and a variants folder built from the
 * same list to the selector.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class UseCaseCatalogArticle : PluginCatalogArticle
{
    private readonly VdmaCatalogModel _model;
    private readonly string _nameKey;
    private readonly IVdmaCatalogSelector _selector;

    public UseCaseCatalogArticle(
        CatalogEntry parent,
        string mlfb,
        IEnumerable<UseCase> useCases,
        int i,
        VdmaCatalogModel model,
        IVdmaCatalogSelector selector)
        : base(parent, i, mlfb)
    {
        _model = model;
        _selector = selector;
        UseCases = useCases.ToList();
        // First() throws on an empty sequence, so at least one use case is required. Groups
        // produced by GroupBy are never empty.
        _nameKey = UseCases.First().NameKey;
        HasVariants = UseCases.Count > 1;
    }

    public override bool HasVariants { get; }
    public IReadOnlyList<UseCase> UseCases { get; }

    public override string GetText(CultureInfo culture)
    {
        return _model.VdmaText(_nameKey, culture);
    }

    public override void OnSelected(IReadOnlyGroup group)
    {
        _selector.Select(UseCases, group, new VdmaVariantsRoot(_model, UseCases));
    }
}
