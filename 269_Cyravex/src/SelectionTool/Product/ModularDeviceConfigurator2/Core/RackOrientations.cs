/*
 * Rack layout direction; Vertical is 0 and so the default value.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum RackOrientations
    {
        Vertical,
        Horizontal
    }
}
