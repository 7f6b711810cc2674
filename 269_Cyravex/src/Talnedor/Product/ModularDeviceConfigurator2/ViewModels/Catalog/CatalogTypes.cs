/*
 * NonFix and Fix carry explicit values 0 and 1, so NonFix is the default.
 */
namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    public enum CatalogTypes
    {
        NonFix = 0,
        Fix = 1
    }
}
