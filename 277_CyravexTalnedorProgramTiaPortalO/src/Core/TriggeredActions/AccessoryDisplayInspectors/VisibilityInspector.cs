// Missing from the first commit: the base of the accessory display inspectors (ConnectionFactory, AccessoryVisibility and AccessoryValues use it).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

/// <summary>
/// Decides for one accessory kind whether its option is shown for a device family, from the ordered
/// articles of that family's devices in the local solution.
/// </summary>
internal abstract class VisibilityInspector
{
    protected VisibilityInspector(ServiceWrapper serviceWrapper)
    {
        ServiceWrapper = serviceWrapper;
    }

    protected ServiceWrapper ServiceWrapper { get; }

    protected abstract IEnumerable<Article> FilterArticles(IEnumerable<Article> articles);

    /// <summary>
    /// The articles of the family's devices that this accessory kind concerns, materialized once.
    /// </summary>
    protected IList<Article> GetArticlesOfInterest(string deviceTypeId)
    {
        var articles = ServiceWrapper.GetAllArticlesExistingInDevices(ServiceWrapper.LocalSolutionGraph, deviceTypeId).ToList();
        return FilterArticles(articles).ToList();
    }

    /// <summary>
    /// The accessory options are strings on the accessory page.
    /// </summary>
    public virtual UserSelectionConfiguratorBusinessObject GetOption(IGraph model, string optionName)
    {
        return StructureHelper.GetOptionalString(model, optionName);
    }

    public abstract bool ShouldBeDisplayed(string deviceTypeId);

    /// <summary>
    /// True when an article offers an accessory of the given kind and carries none of that kind yet.
    /// </summary>
    protected bool LacksOfferedAccessory(Article article, System.Func<IEnumerable<Article>, IEnumerable<Article>> filter)
    {
        var reader = ServiceWrapper.AccessoryTypeService.GetAccessoryTypeReader(article.Mlfb);
        if (!reader.HasAccessoryStructure)
        {
            return false;
        }

        var offered = filter(reader.GetArticles().Select(p => new Article(p.Mlfb)).ToList());
        if (!offered.Any())
        {
            return false;
        }

        var plugged = article.GetAccessories(ServiceWrapper.LocalSolutionGraph).Cast<Article>().ToList();
        return !filter(plugged).Any();
    }
}
