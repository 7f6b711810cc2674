/*
 * Five module kinds; PowerSupply is the default and Misc is last.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.Core
{
    public enum PsuModuleType
    {
        PowerSupply,
        Redundancy,
        SelectiveHedging,
        MainsBuffering,
        Misc
    }
}
