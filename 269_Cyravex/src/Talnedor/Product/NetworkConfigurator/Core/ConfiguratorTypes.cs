namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    /// <summary>
    /// The three configurator kinds. Each one has a matching name in ConfiguratorNames.
    /// </summary>
    public enum ConfiguratorTypes
    {
        Logical,
        Physical,
        Dc24Volt
    }
}
