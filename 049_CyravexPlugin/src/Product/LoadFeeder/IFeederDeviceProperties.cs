/*
 * Read-only details of one feeder device, where both curves are string arrays and
 * NominalCurrentEnergyCurve is a plain int.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public interface IFeederDeviceProperties
{
    string DisplayName { get; }
    FeederDeviceType FeederDeviceType { get; }
    string[] LetThroughEnergyCurve { get; }
    string Manufacturer { get; }
    int NominalCurrentEnergyCurve { get; }
    string OrderNumber { get; }
    string[] TrippingCurve { get; }
}
