/*
 * Bundles a gearbox description with a time-dependent load, both non-null by default.
 */
using HydraForSizerApi;

namespace HydraForSizerApi
{
    public class CalcRequest
    {
	    public GearboxDescriptor Gearbox { get; set; } = new GearboxDescriptor();
	    public LoadDescriptorTimeDependent Load { get; set; } = new LoadDescriptorTimeDependent();
    }
}
