/*
 * Contract for a disposable calculation backend: both methods take gearbox variants plus a load
 * and return result objects, and radialForces may be omitted as null.
 */
namespace HydraForSizerApi;

public interface IHydraApiForSizerImplementation : IDisposable
{
    public IHydraLogger Logger { set; get; }
    List<IResultsHydra> calcUtilization(
    List<GearboxDescriptor> gears,
    LoadDescriptorTimeDependent load,
    List<RadialForceDescriptor> radialForces = null);
    List<IResultsHydra> calcGearboxRating(
    List<GearboxDescriptor> gears,
    LoadDescriptorTimeIndependent load,
    List<RadialForceDescriptor> radialForces = null);

}
