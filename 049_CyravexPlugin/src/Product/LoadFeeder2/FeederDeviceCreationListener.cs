// Written from its callers (IMainCircuitEnvironment2.Register/Unregister, 269 MainCircuitEnvironment): registered to hear
// of the devices created for a feeder (no host calls it in this tree).
namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public abstract class FeederDeviceCreationListener
{
}
