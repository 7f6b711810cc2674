// Missing from the first commit: shows the front plug option while a module of the family that takes a front plug has none.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class FrontPlugVisibilityInspector : VisibilityInspector
{
    public FrontPlugVisibilityInspector(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    /// <summary>
    /// Every ordered article of the family; the front plug check itself decides which ones take one.
    /// </summary>
    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return articles;
    }

    private IEnumerable<Article> FilterFrontPlugs(IEnumerable<Article> articles)
    {
        return ServiceWrapper.FilterFrontPlugs(ServiceWrapper.ProductService, articles);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return GetArticlesOfInterest(deviceTypeId).Any(module => LacksOfferedAccessory(module, FilterFrontPlugs));
    }
}
