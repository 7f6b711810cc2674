/*
 * Wraps a plugin catalog entry so the selection tool can show it as a catalog item. Services come
 * from the service locator, and the constructor computes the id, text, article number, description
 * and position once. Text comes from the entry for the current culture. For article entries with
 * no text, it falls back to the product service's article text. Children are built on each request
 * by wrapping every folder or variant child in a new instance that shares this item's plugin path,
 * so image paths resolve the same way down the tree. Image properties are recomputed on every
 * read.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginCatalogItem : ICatalogItem
{
    private readonly ICultureProvider _culture;
    private readonly IGraphAccessorServices _graphAccessorServices;
    /// <summary>
    /// Directory searched first when resolving string image paths; it is passed unchanged to every
    /// child item.
    /// </summary>
    private readonly string _pluginPath;
    private readonly IProductService _productService;

    public PluginCatalogItem(PluginCatalogEntry item, ICatalogItem parent, string pluginPath)
    {
        var localeService = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        _graphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
        _productService = ServiceLocator.Current.GetInstance<IProductService>();
        _culture = ServiceLocator.Current.GetInstance<ICultureProvider>();

        PluginItem = item;
        _pluginPath = pluginPath;
        // PluginItem must be assigned before this call because GetEffectiveId reads it.
        Id = GetEffectiveId();
        DeviceType = (item as PluginCatalogDeviceTypeEntry)?.DeviceType.GetDeviceName();
        PluginName = item.GetPluginName();
        ParentCatalogItem = parent;

        Text = PluginItem.GetText(localeService.CurrentCulture);

        // Article entries keep their article number in Mlfb, and an empty localized text is
        // replaced by the product service's article text for the same culture.
        if (item is PluginCatalogArticle mlfbItem)
        {
            Mlfb = mlfbItem.Mlfb;

            if (string.IsNullOrEmpty(Text))
                Text = _productService.GetArticleText(mlfbItem.Mlfb, localeService.CurrentCulture);
        }
        else
        {
            // Folders get an empty Mlfb; any other non-article entry reuses its position string as
            // Mlfb.
            Mlfb = item is PluginCatalogFolder ? string.Empty : PluginItem.GetPosition();
        }

        Description = PluginItem.GetDescription(localeService.CurrentCulture);
        Position = PluginItem.GetPosition();

        // The wrapped CatalogItem supplies CatalogItemType, which the type flags below compare
        // against; it carries no image.
        Item = new CatalogItem(Id, Text, null, item.Kind, parent, true)
        {
            Position = Position
        };
    }

    /// <summary>
    /// Variant folders use their position as id, except the Siplus type, which gets a fixed
    /// literal; every other entry uses its own Id.
    /// </summary>
    private string GetEffectiveId()
    {
        if (PluginItem is IPluginCatalogVariantFolder card)
        {
            return card.Type switch
            {
                VariantType.Siplus => "SIPLUS",
                _ => PluginItem.GetPosition()
            };
        }

        return PluginItem.Id;
    }

    public bool HasVariants => PluginItem is PluginCatalogArticle a && a.HasVariants;

    public PluginCatalogEntry PluginItem { get; }

    public string? DeviceType { get; }

    public string PluginName { get; }

    public IEnumerable<string>? IsEnabledTextIds { get; set; }

    public string TopicId => PluginItem.TopicId;

    /// <summary>
    /// Null and non-string sources pass through unchanged, as do empty strings. A string is trimmed
    /// of leading and trailing backslashes, so "\img\a.png\" becomes "img\a.png". It is then tried
    /// as a file under the plugin path and next under the application assembly directory. If
    /// neither file exists, the entry's Graphic is used even when a thumbnail was requested.
    /// </summary>
    private CatalogItemImage? CreateCatalogItemImage(object? imageSource, ImageTypes imageType)
    {   
        if (imageSource is not string strValue)
            return new CatalogItemImage(imageSource, imageType);

        var imageString = imageSource as string;
        if (string.IsNullOrEmpty(imageString)) return new CatalogItemImage(imageSource, imageType);

        //workaround to fix paths starting with '\' or trailing with '\'
        var path = imageString.Trim('\\');

        var fullFilePath = Path.Combine(_pluginPath, path);
        if (File.Exists(fullFilePath)) return new CatalogItemImage(fullFilePath, imageType);

        fullFilePath = Path.Combine(ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyDirectory, path);
        if (File.Exists(fullFilePath)) return new CatalogItemImage(fullFilePath, imageType);

        return new CatalogItemImage(PluginItem.Graphic, imageType);
    }

    /// <summary>
    /// Plugin commands are filtered through IsValidCommand and materialized, so the plugin's
    /// sequence is enumerated once per call.
    /// </summary>
    public IEnumerable<CustomCommandDefinition> GetAdditionalActions(ICatalogController catalogController) => PluginItem.GetAdditionalActions(catalogController)
        .Where(IsValidCommand).ToList();

    /// <summary>
    /// A definition is kept only if it has a Command and either a text id or an icon whose value is
    /// a defined IconType; null definitions are dropped.
    /// </summary>
    private static bool IsValidCommand(CustomCommandDefinition definition)
    {
        if (definition?.Command is null)
        {
            return false;
        }

        return !string.IsNullOrEmpty(definition.TextId) || (definition.HasIcon && Enum.IsDefined(typeof(IconType), definition.IconType));
    }

    public string? AdditionalInfoUrl => PluginItem.AdditionalInfoUrl;

    public string? CatalogItemType => Item.CatalogItemType;

    public string? Description { get; }

    /// <summary>
    /// Computed on every read, so the file existence checks repeat each time.
    /// </summary>
    public CatalogItemImage? Graphic => CreateCatalogItemImage(PluginItem.Graphic, ImageTypes.BigIcon);

    public CatalogItemImage? Thumbnail => CreateCatalogItemImage(PluginItem.Thumbnail, ImageTypes.Thumbnail);

    public bool IsArticle => CatalogItemType == "Article";

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, "Other" counts as a command only for entries of a
    /// derived type, never a bare PluginCatalogEntry. "Command" and "MicroFrontend" always count.
    /// </summary>
    public bool IsCommand => CatalogItemType == "Command" || CatalogItemType == "Other" && PluginItem.GetType() != typeof(PluginCatalogEntry)
        || CatalogItemType == "MicroFrontend";

    public bool IsDeviceFamily => CatalogItemType == "DeviceFamily";

    public bool IsDeviceType => CatalogItemType == "DeviceType";

    public bool IsFilter => CatalogItemType == "Filter";

    public bool IsGrouping => CatalogItemType == "Grouping";

    public string? ArticleType => null;

    public string? ColorStatus { get; set; }

    public string? ColorStatusText { get; set; }

    public string? ColorStatusToolTip { get; set; }

    public int ProposedOrderQuantity { get; set; }

    public CatalogItemMilestone? Milestone { get; set; }

    public string Id { get; }

    public bool IsEnabled => true;

    public bool IsFolder => CatalogItemType == "Folder";

    public bool IsSearchable => true;

    public bool IsSmartSortAllowed => false;

    public bool IsTopItem => Position.StartsWith("9999.");

    public CatalogItem Item { get; }

    public string Mlfb { get; }

    public ICatalogItem? ParentCatalogItem { get; set; }

    public string Position { get; }

    public string? SiosId => null;

    public string Text { get; }

    /// <summary>
    /// Looks up the graph group with the project's id through a new write accessor; a null target
    /// hands null to the entry's OnSelected.
    /// </summary>
    public void Create(Business.SelectionTool.Model.Project? target)
    {
        var changeScope = new GraphAccessorFactory().CreateWriteAccessor(_graphAccessorServices);
        var solGraph = target == null ? null : changeScope.GetGroup(target.Id);
        PluginItem.OnSelected(solGraph);
    }

    /// <summary>
    /// A plugin exception while building children is logged as a warning, and the list is returned
    /// instead of the exception propagating.
    /// </summary>
    public IEnumerable<ICatalogItem> GetChildren()
    {
        List<ICatalogItem> children = [];
        try
        {
            if (PluginItem is PluginCatalogFolder folder)
            {
                children.AddRange(folder.GetChildren().Select(child =>
                    new PluginCatalogItem(child, this, _pluginPath)));
                // A folder with a filter gets one filter item appended after its regular children.
                if (folder.HasFilter)
                {
                    children.Add(new PluginFilterCatalogItem(_productService, _culture, this, folder));
                }
            }
            else if (PluginItem is IPluginCatalogVariantFolder variantFolder)
            {
                children.AddRange(variantFolder.Variants.Select(v =>
                    new PluginCatalogItem(v, this, _pluginPath)));
            }
        }
        catch (Exception ex)
        {
            GLog.Warning(this, ex);
        }

        return children;
    }
}
