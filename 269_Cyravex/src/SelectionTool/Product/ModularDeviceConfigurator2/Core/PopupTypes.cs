/*
 * Popup kinds: Search through PreAccessoriesInfo take implicit values 0 to 9, and SmartFilter
 * through AccessoriesChooserSelectionEngine are pinned to 11 to 16.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum PopupTypes
    {
        Search,
        ArticleMultiplier,
        TechnicalCompare,
        PinAssignment,
        AccessoriesChooser,
        CatalogGraphic,
        Error,
        SimpleInfo,
        GraphicExport,
        PreAccessoriesInfo,
        SmartFilter = 11,
        SlaveEditor = 12,
        IoLinkEditor = 13,
        ConfigurationOptionEditor = 14,
        PanelControlConfigurator = 15,
        AccessoriesChooserSelectionEngine = 16
    }
}
