/*
 * Protection side of a soft starter feeder: its protection device and semiconductor fuse
 * components, its maximum current, and a settable short-circuit capacity.
 */
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;

public interface ISoftStarterFeederProtection
{
	SoftStarterFeederComponent ProtectionDevice { get; set; }
	double MaxCurrent { get; }
	double ShortCircuitCapacity { get; set; }
	SoftStarterFeederComponent SemiConductorFuse { get; }

}
