/*
 * Accepts fuse holders that report themselves as fitting a load feeder with the stored voltage,
 * infeed short-circuit current and phase setting. The values are fixed at construction, and a null
 * holder is rejected.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FitsLoadFeederPreFilter : IFilter<IFuseHolder>
    {
        private readonly ValueWithUnit m_Voltage;
        private readonly ValueWithUnit m_Current;
        private readonly ValueWithUnit m_InfeedIkmax;
        private readonly bool m_IsSinglePhase;

        public FitsLoadFeederPreFilter(ValueWithUnit voltage, ValueWithUnit current, ValueWithUnit infeedIkmax, bool isSinglePhase)
        {
            m_Voltage = voltage;
            m_Current = current;
            m_InfeedIkmax = infeedIkmax;
            m_IsSinglePhase = isSinglePhase;
        }

        public bool Matches(IFuseHolder value)
        {
            if (value == null)
            {
                return false;
            }

            // The decision rests with each holder's own FitsLoadFeeder. This filter only supplies
            // the values it was built with.
            return value.FitsLoadFeeder(m_Voltage, m_InfeedIkmax, m_IsSinglePhase);
        }
    }
}
