/*
 * Load defaults: a utilization category and the cable properties outside.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public interface IElectricalLoadDefaults
{
    IecUtilizationCategory IecUtilizationCategory { get; }
    ICableProperties CablePropertiesOutside { get; }
}
