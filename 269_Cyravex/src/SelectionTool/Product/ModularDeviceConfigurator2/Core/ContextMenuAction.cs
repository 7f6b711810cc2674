/*
 * Context menu commands, implicitly numbered from Cut at 0 to OpenConfigurationOptionEditor at 16;
 * inserting a member shifts every later value.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum ContextMenuAction
    {
        Cut,
        Copy,
        Paste,
        Remove,
        CompareElements,
        PlaceElements,
        CloseGap,
        MoveRight,
        ChangeAccessory,
        OpenOnlineSupport,
        MarkSlot,
        MarkRack,
        ShowProperties,
        ExportGraphic,
        OpenSlaveEditor,
        OpenIoLinkEditor,
        OpenConfigurationOptionEditor
    }
}
