/*
 * Names the three ident configurator pages as plain enum members valued 0 to 2.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.Core
{
    public enum IdentPageType
    {
        IdentConfiguratorPage,
        RfidPage,
        CodeReaderPage
    }
}
