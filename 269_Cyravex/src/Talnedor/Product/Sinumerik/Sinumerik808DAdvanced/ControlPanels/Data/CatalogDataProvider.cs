/*
 * Supplies control panel catalog data for the 808D Advanced. Machine control panels are chosen by
 * reading the PPU article's Layout and MountingPosition properties and matching both against the
 * filter entries from the loader. Accessories come from the product group's members flagged
 * "Accessory". No machine control panel filters are offered, and every accessory gets the same
 * maximum amount.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;

internal class CatalogDataProvider : CatalogDataProviderBase
{
    private readonly IControlPanelFilterLoader _controlPanelFilterLoader;
    private readonly IProductService _productService;

    public CatalogDataProvider(IProductService productService, IControlPanelFilterLoader controlPanelFilterLoader)
    {
        _productService = productService;
        _controlPanelFilterLoader = controlPanelFilterLoader;
    }

    public override IEnumerable<string> GetMachineControlPanels(string ppuMlfb)
    {
        // Each property value is turned into text and parsed by enum name or number; if either
        // parse fails, no panels are returned.
        var isLayoutParsed = Enum.TryParse(_productService.GetArticlePropertyValue(ppuMlfb, "Layout").ToString(), out Layout layout);
        var isMountingPositionParsed = Enum.TryParse(_productService.GetArticlePropertyValue(ppuMlfb, "MountingPosition").ToString(), out MountingPosition mountingPosition);

        if (!isLayoutParsed || !isMountingPositionParsed)
        {
            return Enumerable.Empty<string>();
        }

        // Filters are loaded again on every call, and the result stays lazily filtered; several
        // matching entries yield several Mlfbs.
        var filters = _controlPanelFilterLoader.LoadFilter();
        return filters.Where(x => x.Layout == layout && x.MountingPosition == mountingPosition).Select(y => y.Mlfb);
    }

    public override IEnumerable<string> GetMachineControlPanelAccessories(Device device) => _productService.GetArticleGroupMembers("Sinumerik808DAdvanced", default(EditionsFilterMode), new[] { "Accessory" });

    public override IEnumerable<MachineControlPanelFilter> GetMachineControlPanelFilters(string controllerMlfb = null) => Array.Empty<MachineControlPanelFilter>();

    /// <summary>
    /// The same limit of 999 applies to any accessory number.
    /// </summary>
    public override int MaximumAccessoryAmount(string accessoryMlfb) => 999;
}
