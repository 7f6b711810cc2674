using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Base class for rules that require a valid redundancy manager configuration for mrp rings.
/// This base class will be enabled as soon as {@link RedundantDeviceHasExactlyOneRingRule} is done.
/// The sub class will not be not enabled if the when part is not true.
/// The sub class can check if the device in question has exactly one ring with the correct connections
/// via the method DeviceHasExactlyOneRing.
/// </summary>
public abstract class MrpRingRequiringRuleBase : RedundantDeviceRuleBase
{
    /// <summary>
    /// Determines whether the device has exactly one ring.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns>True if the device has exactly one ring; otherwise false.</returns>
    protected bool DeviceHasExactlyOneRing(Device device)
    {
        // A device counts as having exactly one correct ring only if a matching fact was asserted
        // for it. A missing fact reads as false.
        return MrpRingFact(device) is not null;
    }

    private MrpDeviceHasExactlyOneCorrectRingFact? MrpRingFact(Device device)
    {
        return FactLocator.Facts.OfType<MrpDeviceHasExactlyOneCorrectRingFact>().FirstOrDefault(f => f.MrpDevice == device);
    }

    protected IEnumerable<Device> CorrectMrpDevices
    {
        // This is computed from the current facts on each read, so it reflects later retractions.
        get { return FactLocator.Facts.OfType<MrpDeviceHasExactlyOneCorrectRingFact>().Select(f => f.MrpDevice);}
    }
    
    public override bool When()
    {
        // Subclasses stay disabled until the single-ring check has run, so the ring facts read
        // below exist when When passes.
        if (!IsDone<RedundantDeviceHasExactlyOneRingRule>())
        {
            return false;
        }
        return base.When();
    }
}
