/*
 * Wraps a plugin catalog configurator as a catalog node whose children are built on demand.
 * GetChildren turns each configurator item into a wrapper through PluginCatalogFactory, numbering
 * the items by index. It adds a filter item at the end when the configurator has a filter. The
 * product service and culture provider are fetched from the service locator in the constructor and
 * kept only to build that filter item.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class PluginCatalogConfigurator : ICatalogItem
{
    private readonly CatalogConfigurator _item;

    public PluginCatalogConfigurator(CatalogConfigurator item, ICatalogItem parent, string position)
    {
        _productService = ServiceLocator.Current.GetInstance<IProductService>();
        _culture = ServiceLocator.Current.GetInstance<ICultureProvider>();
        _item = item;

        var localeComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        // The Id is the runtime type name of the configurator, so two configurators of the same
        // class get the same Id.
        Id = item.GetType().Name;
        Position = position;
        // Title and subtitle use the locale component's current culture at construction time; a
        // later culture change is not picked up.
        Text = item.GetTitle(localeComponent.CurrentCulture);
        Description = item.GetSubTitle(localeComponent.CurrentCulture);

        ParentCatalogItem = parent;
        Item = new CatalogItem(Id, Text, null, "Configurator", parent, true) {Position = Position};
    }

    public string AdditionalInfoUrl => null;
    public string CatalogItemType => "Configurator";
    public string Description { get; }
    public CatalogItemImage Graphic => null;
    public string Id { get; }
    public bool IsEnabled => true;
    public bool IsFolder => false;
    public bool IsSearchable => true;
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
    public bool IsGrouping => false;
    public IEnumerable<string> IsEnabledTextIds { get; set; }

    public void Create(Project target)
    {
    }

    /// <summary>
    /// As an iterator, this runs again on each enumeration and creates new wrapper objects every
    /// time. Child positions extend this node's position, e.g. "0.3" gives "0.3.0", "0.3.1".
    /// </summary>
    public IEnumerable<ICatalogItem> GetChildren()
    {
        var children = _item.GetItems().ToList();
        for (var i = 0; i < children.Count; i++)
        {
            var child = children[i];
            yield return PluginCatalogFactory.Create(child, this, i);
        }

        // The filter item comes after all regular children and gets no index-based position from
        // this method.
        if (_item.HasFilter)
        {
            yield return new PluginFilterCatalogItem(_productService, _culture, this, _item);
        }
    }

    public CatalogItem Item { get; }
    public string ArticleType => null;
    public string ColorStatus { get; set; }
    public string ColorStatusText { get; set; }
    public string ColorStatusToolTip { get; set; }
    public int ProposedOrderQuantity { get; set; }
    public CatalogItemMilestone Milestone { get; set; }

    /// <summary>
    /// Kept only to pass to PluginFilterCatalogItem.
    /// </summary>
    private readonly ICultureProvider _culture;
    private readonly IProductService _productService;
}
