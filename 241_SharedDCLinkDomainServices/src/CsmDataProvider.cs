/*
 * Looks up CSM data by order number through the database adapter and works out an output current
 * derated for installation altitude. That current is returned either on its own or bundled with
 * dimensions and current-carrying capacities for arrangement. GetDataForArrangement reads the
 * record itself and then calls GetDeratedOutputCurrent, which reads it again, so the adapter is
 * queried twice.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Shared.DCLink.DomainServices
{
    public sealed class CsmDataProvider : ICsmDataProvider
    {
        private readonly IDbAdapterForCsm _dbAdapterForCsm;

        public CsmDataProvider(IDbAdapterForCsm dbAdapterForCsm)
        {
            _dbAdapterForCsm = dbAdapterForCsm;
        }

        public double GetDeratedOutputCurrent(string csmOrderNumber, int installationAltitude)
        {
            CsmData csmData = _dbAdapterForCsm.GetCsmData(csmOrderNumber);

            if (csmData == null)
            {
                // An unknown order number yields NaN rather than an exception, so callers must
                // test the result with double.IsNaN.
                return double.NaN;
            }

            // The ambient-condition factor curve is read at the installation altitude, and the
            // factor scales the 24V carrying capacity; for example, a capacity of 10 with a factor
            // of 0.9 gives 9.
            if (new Curve2D(csmData.AmbientConditionFactorCurrent, 1, 1).TryGetYFromX(installationAltitude, installationAltitude, out double factor))
            {
                return csmData.CurrentCarryingCapacity24V * factor;
            }

            // If the curve gives no factor at that altitude, the underated 24V capacity is
            // returned unchanged.
            return csmData.CurrentCarryingCapacity24V;
        }

        public CsmDataForArrangement GetDataForArrangement(string csmOrderNumber, int installationAltitude)
        {
            CsmData csmData = _dbAdapterForCsm.GetCsmData(csmOrderNumber);

            if (csmData == null)
            {
                // Here an unknown order number is signalled by null, not NaN.
                return null;
            }

            return new CsmDataForArrangement()
            {
                Dimensions = csmData.Dimensions,
                CurrentCarryingCapacityDcLink = csmData.CurrentCarryingCapacityDcLink,
                CurrentCarryingCapacity24V = csmData.CurrentCarryingCapacity24V,
                OutputCurrent = GetDeratedOutputCurrent(csmOrderNumber, installationAltitude),
            };
        }
    }
}
