/*
 * Wraps one configurator item, a selectable entry with a numeric value, for the catalog presenter.
 * Its Value writes straight through to the wrapped item, so changes made in the UI reach the
 * plugin's model. Labels come from the item's title, subtitle and description in the current
 * culture. An optional accessory configurator supplies children through PluginCatalogFactory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class PluginCatalogConfiguratorItem : ICatalogItem
{
    internal readonly CatalogConfiguratorItem _item;
    /// <summary>
    /// Local copy of the value; the wrapped item receives the same value on each set.
    /// </summary>
    private int? _value;

    public PluginCatalogConfiguratorItem(CatalogConfiguratorItem item, ICatalogItem parent, string position)
    {
        _item = item;
        // Goes through the setter, so the wrapped item's value is written back with its own value.
        Value = item.Value;
        IsCheckBox = item.IsCheckBox;

        var localeComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        // Id and Text both come from the title, so items with equal titles in the current culture
        // get equal Ids.
        Id = item.GetTitle(localeComponent.CurrentCulture);
        Text = item.GetTitle(localeComponent.CurrentCulture);
        // The subtitle is exposed as Mlfb and is also returned by SiosId.
        Mlfb = item.GetSubTitle(localeComponent.CurrentCulture);
        Description = item.GetDescription(localeComponent.CurrentCulture);
        Position = position;
        ParentCatalogItem = parent;
        Item = new CatalogItem(Id, Text, null, "ConfiguratorItem", parent, true)
            {Position = Position};

        Graphic = new CatalogItemImage(_item.Graphic, Cyravex.Business.SelectionTool.Model.ImageTypes.BigIcon);
    }

    /// <summary>
    /// Copy constructor: builds a new wrapper over the same underlying item, so setting Value on
    /// either wrapper changes that shared item.
    /// </summary>
    internal PluginCatalogConfiguratorItem(PluginCatalogConfiguratorItem item)
        : this(item._item, item.ParentCatalogItem, item.Position)
    {
    }

    /// <summary>
    /// DefaultValue, Max and Min are read live from the wrapped item rather than copied.
    /// </summary>
    public int DefaultValue => _item.DefaultValue;
    public bool HasAccessoryConfigurator => _item.AccessoryConfigurator != null;
    public bool IsCheckBox { get; }
    public int Max => _item.Max;
    public int Min => _item.Min;

    /// <summary>
    /// A null value is allowed and is passed on to the wrapped item unchanged.
    /// </summary>
    public int? Value
    {
        get => _value;
        set
        {
            _value = value;
            _item.Value = value;
        }
    }

    public string AdditionalInfoUrl => null;
    public string CatalogItemType => "ConfiguratorItem";
    public string Description { get; }
    public CatalogItemImage Graphic { get; }
    public string Id { get; }
    public bool IsEnabled => true;
    public bool IsFolder => false;
    public bool IsSearchable => true;
    public bool IsSmartSortAllowed => false;
    public bool IsTopItem => false;
    public string Mlfb { get; }
    public ICatalogItem ParentCatalogItem { get; set; }
    public string Position { get; }
    public string SiosId => Mlfb;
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

    public IEnumerable<ICatalogItem> GetChildren()
    {
        if (_item.AccessoryConfigurator is null)
        {
            yield break;
        }

        var children = _item.AccessoryConfigurator.GetItems().ToList();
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
