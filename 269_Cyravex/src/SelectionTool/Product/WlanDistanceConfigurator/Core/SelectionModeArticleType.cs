/*
 * Device 0 or Antenna 1; a same-named enum elsewhere is a separate type.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core
{
    public enum SelectionModeArticleType
    {
        Device,
        Antenna
    }
}
