using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog;

/// <summary>
/// Builds the catalog tree
/// </summary>
internal class CatalogBuilder
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _graph;
    private readonly AutomaticUndo _automaticUndo;
    private readonly IRuleEngineService _engine;
    private readonly IFeatureService _featureService;
    private readonly Device _device;
    private readonly Slot _slot;
    private readonly IDeviceModifier _modifier;

    /// <summary>
    /// Initializes Instance of <see cref="CatalogBuilder"/>
    /// </summary>
    /// <param name="graph">Graph instance</param>
    /// <param name="slot">Selected slot</param>
    public CatalogBuilder(IProductService productService,
                          ISolutionGraph graph,
                          AutomaticUndo automaticUndo,
                          IDeviceFactoryService deviceFactoryService,
                          IRuleEngineService engine,
                          IFeatureService featureService,
                          Slot slot,
                          Device device)
    {
        _productService = productService;
        _graph = graph;
        _automaticUndo = automaticUndo;
        _engine = engine;
        _featureService = featureService;
        _slot = slot;
        _device = device;

        // The modifier is bound to this graph and device once and is reused for every trial plug
        // made while filtering.
        _modifier = deviceFactoryService.GetDeviceModifier(graph, device);
    }

    /// <summary>
    /// Creates the tree
    /// </summary>
    public CatalogItem CreateTree()
    {
        // An identity filter, so every item the product service returns is kept unless the rule
        // engine filter removes it.
        return CreateTree(c => c);
    }

    /// <summary>
    /// Creates the tree
    /// </summary>
    public CatalogItem CreateTree(Func<IEnumerable<CatalogItem>, IEnumerable<CatalogItem>> filter)
    {
        var root = CreateRootItem();

        PopulateChildren(root, filter);

        return root;
    }

    /// <summary>
    /// Populates the children of the catalog item
    /// </summary>
    private void PopulateChildren(CatalogItem item, Func<IEnumerable<CatalogItem>, IEnumerable<CatalogItem>> filter)
    {
        try
        {
            // The caller's filter runs before the rule engine filter, so the rule engine only
            // tries items that survived it.
            var children = filter(_productService.GetFilteredItems(_slot, _device, _graph, item)).ToList();

            if (_featureService.GetMode(NewRuleEngineCatalogFilterFeature.Instance) == NewRuleEngineCatalogFilterFeature.EnabledMode)
            {
                children = Filter(children).ToList();
            }

            // Children are populated depth first before empty folders are dropped, so a folder
            // whose whole subtree was filtered away is removed too.
            foreach (var catalogItem in children)
            {
                PopulateChildren(catalogItem, filter);
            }

            // remove folders that are empty after filtering
            var noEmptyFolder = children.Where(catalogItem => !IsEmptyFolder(catalogItem));
            item.Children = noEmptyFolder.Cast<ICatalogItem>().ToList();
        }
        catch (Exception e)
        {
            // Any failure is logged and swallowed; the item then keeps whatever Children it had
            // before, and building carries on with its siblings.
            GLog.Error(this, e);
        }
    }

    private IEnumerable<IMessageBase> Plug(Cyravex.Business.SelectionTool.Model.ICatalogItem item)
    {
        if (_slot != null && !string.IsNullOrEmpty(item.Mlfb))
        {
            // The slot is emptied first so the rule engine judges this article alone in the slot,
            // not next to what was there.
            _modifier.ClearSlot(_slot);

            _modifier.AddArticle(item.Mlfb, _slot);

            var evaluationResult = _engine.Evaluate(_graph);

            return evaluationResult.Messages;
        }

        // With no slot or no article number nothing is plugged, so the item gets no messages and
        // Filter keeps it enabled.
        return Enumerable.Empty<IMessage>();
    }

    private IEnumerable<CatalogItem> Filter(IEnumerable<CatalogItem> children)
    {
        foreach (var child in children)
        {
            var messages = Enumerable.Empty<IMessageBase>();

            // Each child is plugged and evaluated, then rolled back, so the graph is unchanged
            // once filtering ends.
            _automaticUndo.ExecuteAndUndo(() => { messages = Plug(child); });

            var infos = messages.OfType<ICatalogItemMessage>().ToList();

            // Any message with mode Removed hides the item. Without one, the item stays visible,
            // and a Disabled message greys it out while keeping it in the tree.
            if (!infos.Any(x => x.ItemMode == CatalogItemMode.Removed))
            {
                if (infos.Any(x => x.ItemMode == CatalogItemMode.Disabled))
                    child.IsEnabled = false;

                // Tooltip ids are taken from all catalog item messages, not only from Disabled
                // ones.
                child.IsEnabledTextIds = infos.Select(x => x.ToolTipTextId);

                // Filter yields lazily, so plugging happens only while the caller enumerates the
                // result.
                yield return child;
            }
        }
    }
    /// <summary>
    /// Creates the root item for the catalog
    /// </summary>
    private CatalogItem CreateRootItem()
    {
        // The root uses the device type id, empty text and no icon, and its children are filled in
        // by PopulateChildren.
        var root = new CatalogItem (
                                   _device.DeviceTypeId, // id
                                   "",                   // text
                                  null,                 // text id
                                  null,                 // icon name
                                  null,
                                  true);

        root.Source = _device.ProductType;

        root.Position = _productService.GetDeviceCatalogPosition(_device.DeviceTypeId);

        return root;
    }

    /// <summary>
    /// Returns if the catalog item is a folder without children
    /// </summary>
    private static bool IsEmptyFolder(CatalogItem catalogItem)
    {
        // Only folders count. An article or command with no children is kept.
        return catalogItem.IsFolder && !catalogItem.Children.Any();
    }
}
