/*
 * Wraps a plugin catalog grouping as a heading node whose children are built on demand. Its Id and
 * Text are both the title in the current culture, it carries no description, and unlike the other
 * wrappers it is not searchable. GetChildren wraps each grouped item through PluginCatalogFactory,
 * with a position under this grouping.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class PluginCatalogGrouping : ICatalogItem
{
    private readonly CatalogGrouping _item;

    public PluginCatalogGrouping(CatalogGrouping item, ICatalogItem parent, string position)
    {
        _item = item;

        var localeComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        // Items with equal titles in the current culture share an Id.
        Id = item.GetTitle(localeComponent.CurrentCulture);
        Text = item.GetTitle(localeComponent.CurrentCulture);
        Position = position;

        ParentCatalogItem = parent;
        Item = new CatalogItem(Id, Text, null, "Grouping", parent, true) {Position = Position};
    }

    public string AdditionalInfoUrl => null;
    public string CatalogItemType => "Grouping";
    public string Description => null;
    public CatalogItemImage Graphic => null;
    public string Id { get; }
    public bool IsEnabled => true;
    public bool IsFolder => false;
    /// <summary>
    /// Excluded from search, while IsGrouping marks this as a grouping node.
    /// </summary>
    public bool IsSearchable => false;
    public bool IsSmartSortAllowed => false;
    public bool IsTopItem => false;
    public string Mlfb => null;
    public ICatalogItem ParentCatalogItem { get; set; }
    public string Position { get; }
    public string SiosId => null;
    public string Text { get; }
    public CatalogItemImage Thumbnail => null;
    public bool IsArticle => false;
    public bool IsCommand => false;
    public bool IsDeviceFamily => false;
    public bool IsDeviceType => false;
    public bool IsFilter => false;
    public bool IsGrouping => true;
    public IEnumerable<string> IsEnabledTextIds { get; set; }

    public void Create(Project target)
    {
    }

    /// <summary>
    /// Iterator: each enumeration creates new wrappers, and child positions extend this node's,
    /// e.g. "0.4" gives "0.4.0", "0.4.1".
    /// </summary>
    public IEnumerable<ICatalogItem> GetChildren()
    {
        var children = _item.GetItems().ToList();
        for (var i = 0; i < children.Count; i++)
        {
            var child = children[i];
            yield return PluginCatalogFactory.Create(child, this, i);
        }
    }

    public CatalogItem Item { get; }
    public string ArticleType => null;
    public string ColorStatus { get; set; }
    public string ColorStatusText { get; set; }
    public string ColorStatusToolTip { get; set; }
    public int ProposedOrderQuantity { get; set; }
    public CatalogItemMilestone Milestone { get; set; }
}
