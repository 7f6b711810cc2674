/*
 * Origins of a user action, implicitly numbered from Catalog 0 to Module 6.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public enum ActionSource
    {
        Catalog,
        Slot,
        Rack,
        Device,
        ArticleSummary,
        UnplugArticle,
        Module
    }
}
