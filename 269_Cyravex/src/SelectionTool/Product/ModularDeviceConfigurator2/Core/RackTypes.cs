/*
 * Four rack kinds, implicitly numbered 0 to 3 in declaration order.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum RackTypes
    {
        CentralRack,
        ExtensionRack,
        Swicht,
        PanelControlRack
    }
}
