/*
 * Decides whether a selection result matches a feeder's protection. Fused feeders go to the fuse
 * check, and any other protection type goes to the circuit-breaker check; subclasses supply both
 * checks.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

public abstract class SoftStarterDeviceSelectionResultComparer
{
    public bool Compare(SoftStarterDeviceSelectionResult result, ICpdFeeder feeder)
    {
        // The feeder must be non-null because its protection type picks the branch, while the
        // result is passed on to the subclass unchecked.
        ArgumentValidator.AssertNotNull(feeder, nameof(feeder));
        return feeder.ProtectionType == Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fused
            ? IsFuseSame(result, feeder)
            : IsCircuitBreakerSame(result, feeder);
    }

    protected abstract bool IsCircuitBreakerSame(SoftStarterDeviceSelectionResult result, ICpdFeeder feeder);

    protected abstract bool IsFuseSame(SoftStarterDeviceSelectionResult result, ICpdFeeder feeder);
}
