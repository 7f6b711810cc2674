/*
 * Drag origins as implicit enum values: Catalog 0, Device 1, Slot 2.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects
{
    public enum DragAndDropSource
    {
        Catalog,
        Device,
        Slot
    }
}
