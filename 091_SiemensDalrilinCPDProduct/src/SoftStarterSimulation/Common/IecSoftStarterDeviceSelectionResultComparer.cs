/*
 * Decides whether a soft starter device selection result still matches the short-circuit
 * protection configured on an IEC feeder. Both checks take the result's first short-circuit
 * protector and require its article number to equal the feeder device's order number. The fuse
 * check also requires the IEC fuse device type and an equal order count. If the result has a
 * semiconductor fuse, that fuse decides the outcome; otherwise the result's kA capacity must equal
 * the feeder's rating. A null result, feeder or protector gives false.
 */
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

public class IecSoftStarterDeviceSelectionResultComparer : SoftStarterDeviceSelectionResultComparer
{
    protected override bool IsCircuitBreakerSame(SoftStarterDeviceSelectionResult? result, ICpdFeeder? feeder)
    {
        if (feeder == null || result == null)
        {
            return false;
        }

        // Only the first protector is compared; any further entries are ignored.
        ISoftStarterFeederComponent? circuitBreaker =
            result.ShortCircuitProtectors?.FirstOrDefault();

        if (circuitBreaker == null)
        {
            return false;
        }

        if (!circuitBreaker.ArticleNumber.Equals(feeder.ShortCircuitProtectionDevice?.OrderNumber))
        {
            return false;
        }

        // When a semiconductor fuse is present, the capacity comparison is skipped entirely.
        if (result.SemiconductorFuse != null)
        {
            return IsSemiconductorFuseSame(result.SemiconductorFuse, feeder.SemiConductorFuseDevice);
        }

        // Exact double equality: a 50 kA rating matches only a result holding exactly 50.0.
        return result.ShortCircuitCapacityInKa.Equals(feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere));
    }

    protected override bool IsFuseSame(SoftStarterDeviceSelectionResult? result, ICpdFeeder? feeder)
    {
        if (feeder == null || result == null)
        {
            return false;
        }

        ISoftStarterFeederComponent? fuse = result.ShortCircuitProtectors?.FirstOrDefault();

        if (fuse == null)
        {
            return false;
        }

        if (!fuse.ArticleNumber.Equals(feeder.FuseDevice?.OrderNumber))
        {
            return false;
        }

        if (!Equals(fuse.DeviceType, CpdDeviceTypes.FuseIec))
        {
            return false;
        }

        // Order counts must match exactly, so 3 against 6 fails.
        if (fuse.OrderCount != feeder.FuseDevice.OrderCount)
        {
            return false;
        }
    
        if (result.SemiconductorFuse != null)
        {
            return IsSemiconductorFuseSame(result.SemiconductorFuse, feeder.SemiConductorFuseDevice);
        }

        return result.ShortCircuitCapacityInKa.Equals(feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere));
    }

    /// <summary>
    /// False when either side is null, so a result fuse without a feeder semiconductor fuse counts
    /// as different.
    /// </summary>
    private static bool IsSemiconductorFuseSame(ISoftStarterFeederComponent? semiconductorFuse, IFeederFuseDeviceProperties? feederSemiConductorFuseDevice)
    {
        if (semiconductorFuse == null || feederSemiConductorFuseDevice == null)
        {
            return false;
        }

        if (!semiconductorFuse.ArticleNumber.Equals(feederSemiConductorFuseDevice.OrderNumber))
        {
            return false;
        }

        return semiconductorFuse.OrderCount == feederSemiConductorFuseDevice.OrderCount;
    }
}
