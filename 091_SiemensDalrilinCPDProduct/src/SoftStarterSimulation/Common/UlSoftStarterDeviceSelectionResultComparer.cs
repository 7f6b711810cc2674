/*
 * Supplies the UL-specific checks that a base comparer uses to tell whether a soft starter
 * selection result matches the protection device already set on a feeder. Both checks take the
 * result's first short circuit protector and require its article number to match the feeder's
 * device and its kA capacity to equal the feeder's short circuit current rating converted to kA.
 * The circuit breaker check compares against the feeder's short circuit protection order number.
 * The fuse check needs a UL feeder model and compares against its fuse operating class, and it
 * also requires the IEC fuse device type.
 */
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common
{
    public class UlSoftStarterDeviceSelectionResultComparer : SoftStarterDeviceSelectionResultComparer
    {
        protected override bool IsCircuitBreakerSame(SoftStarterDeviceSelectionResult result, ICpdFeeder feeder)
        {
            if (feeder == null || result == null)
            {
                return false;
            }

            // Only the first protector in the result is compared, so a missing or empty list
            // counts as no match.
            var shortCircuitProtector = result.ShortCircuitProtectors?.FirstOrDefault();

            if (shortCircuitProtector == null)
            {
                return false;
            }

            if (!shortCircuitProtector.ArticleNumber.Equals(feeder.ShortCircuitProtectionDevice?.OrderNumber))
            {
                return false;
            }

            // The capacity comparison is exact equality of doubles after the rating is converted
            // to kiloamperes.
            return result.ShortCircuitCapacityInKa.Equals(feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere));
        }

        protected override bool IsFuseSame(SoftStarterDeviceSelectionResult result, ICpdFeeder feeder)
        {
            FeederUlModel feederModel = null;
            if (feeder != null)
            {
                // Feeders that are not FeederUlModel become null here and are treated as no match.
                feederModel = feeder as FeederUlModel;
            }

            if (feederModel == null || result == null)
            {
                return false;
            }

            var shortCircuitProtector = result.ShortCircuitProtectors?.FirstOrDefault();
            if (shortCircuitProtector == null)
            {
                return false;
            }

            // An absent fuse on the feeder gives a null operating class, which never equals the
            // protector's article number.
            if (!shortCircuitProtector.ArticleNumber.Equals(feederModel.Fuse?.FuseOperatingClass))
            {
                return false;
            }

            if(!Equals(shortCircuitProtector.DeviceType, CpdDeviceTypes.FuseIec))
            {
                return false;
            }

            return result.ShortCircuitCapacityInKa.Equals(feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere));
        }
    }
}
