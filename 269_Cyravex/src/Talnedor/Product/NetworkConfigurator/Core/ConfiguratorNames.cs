/*
 * Three configurator name constants, each equal to its own field name; for example,
 * Dc24VoltConfigurator holds "Dc24VoltConfigurator".
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public struct ConfiguratorNames
    {
        public const string LogicalNetworkConfigurator   = "LogicalNetworkConfigurator";
        public const string PhysicalNetworkConfigurator  = "PhysicalNetworkConfigurator";
        public const string Dc24VoltConfigurator         = "Dc24VoltConfigurator";
    }
}
