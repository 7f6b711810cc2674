/*
 * Passes fuse table rows whose supply voltage is at least the feeder voltage fixed at
 * construction.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FeederVoltagePreFilter : IFilter<IecFusesTableElement>
    {
        private readonly int m_FeederVoltage;
        public FeederVoltagePreFilter(int feederVoltage)
        {
            m_FeederVoltage = feederVoltage;
        }

        public bool Matches(IecFusesTableElement value)
        {
            // The comparison is inclusive: a row at 400 passes a feeder voltage of 400, and a row
            // at 230 fails it.
            return value?.SupplyVoltage >= m_FeederVoltage;
        }
    }
}
