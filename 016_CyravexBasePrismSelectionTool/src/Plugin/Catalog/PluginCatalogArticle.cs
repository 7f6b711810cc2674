/*
 * Wraps a plugin catalog article as a leaf ICatalogItem for the catalog presenter. The constructor
 * sets both Id and Mlfb to the article's Mlfb. It takes the localized text for the current
 * culture, falling back to the ArticleText name, and builds a matching CatalogItem of type
 * "Article" at the given position. The article has no children, and Create does nothing.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class PluginCatalogArticle : ICatalogItem
{
    internal readonly CatalogArticle _item;

    /// <summary>
    /// Convenience overload that marks the article as enabled.
    /// </summary>
    public PluginCatalogArticle(CatalogArticle item, ICatalogItem parent, string position)
        : this(item, parent, position, true)
    {
    }

    public PluginCatalogArticle(CatalogArticle item, ICatalogItem parent, string position, bool isEnabled)
    {
        _item = item;
        var articleText = new ArticleText(item.Mlfb);
        // The culture comes from ICultureProvider through the service locator, so that service
        // must be registered before any article is wrapped.
        var culture = ServiceLocator.Current.GetInstance<ICultureProvider>().GetCurrentCulture();
        Id = item.Mlfb;
        // If the article has no text for the culture, the name from ArticleText is shown; the
        // description always comes from ArticleText.
        Text = item.GetText(culture) ?? articleText.Name;
        Description = articleText.Description;
        Mlfb = item.Mlfb;
        Position = position;
        IsEnabled = isEnabled;
        ParentCatalogItem = parent;
        // The mirror item shares Id, Text, parent and position with this wrapper.
        Item = new CatalogItem(Id, Text, null, "Article", parent, true) {Position = Position};
    }

    public string AdditionalInfoUrl => null;
    public string CatalogItemType => "Article";
    public string Description { get; }
    public CatalogItemImage Graphic => null;
    public string Id { get; }
    /// <summary>
    /// Settable, unlike the other wrappers where IsEnabled is always true; the factory passes in
    /// the article's own IsEnabled.
    /// </summary>
    public bool IsEnabled { get; set; }
    public bool IsFolder => false;
    public bool IsSearchable => true;
    public bool IsSmartSortAllowed => false;
    public bool IsTopItem => false;
    public string Mlfb { get; }
    public ICatalogItem ParentCatalogItem { get; set; }
    public string Position { get; }
    public string SiosId => null;
    public string Text { get; }
    public CatalogItemImage Thumbnail => null;
    public bool IsArticle => true;
    public bool IsCommand => false;
    public bool IsDeviceFamily => false;
    public bool IsDeviceType => false;
    public bool IsFilter => false;
    public bool IsGrouping => false;
    public IEnumerable<string> IsEnabledTextIds { get; set; }

    public void Create(Project target)
    {
    }

    /// <summary>
    /// Leaf node: the iterator yields nothing.
    /// </summary>
    public IEnumerable<ICatalogItem> GetChildren()
    {
        yield break;
    }

    public CatalogItem Item { get; }
    public string ArticleType { get; }
    public string ColorStatus { get; set; }
    public string ColorStatusText { get; set; }
    public string ColorStatusToolTip { get; set; }
    public int ProposedOrderQuantity { get; set; }
    public CatalogItemMilestone Milestone { get; set; }
}
