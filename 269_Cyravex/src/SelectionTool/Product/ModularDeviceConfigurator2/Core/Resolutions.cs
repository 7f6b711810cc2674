/*
 * Two resolution settings whose underlying integers are 96 and 150.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum Resolutions
    {
        Low = 96,
        Normal = 150
    }
}
