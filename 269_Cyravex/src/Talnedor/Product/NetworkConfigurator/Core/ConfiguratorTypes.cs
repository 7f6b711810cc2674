namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    /// <summary>
    /// The three configurator kinds. Each one has a matching name in ConfiguratorNames.
    /// </summary>
    public enum ConfiguratorTypes
    {
        Logical,
        Physical,
        Dc24Volt,

        // Member of another version (a combined view); DeviceViewModel compares against it. No view of this version sets it.
        All
    }
}
