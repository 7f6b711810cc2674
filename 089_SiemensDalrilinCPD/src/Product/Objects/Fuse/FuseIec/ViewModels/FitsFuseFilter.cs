/*
 * Keeps only fuse holders that accept the fuse a delegate currently supplies, checked at the
 * voltage and single-fuse setting read from two more delegates. The providers are called anew on
 * each Matches call, so no selection is stored in the filter itself.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    [Stateless]
    public class FitsFuseFilter : IFilter<IFuseHolder>
    {
        private readonly Func<IFuseDetails> m_FuseProvider;
        private readonly Func<ValueWithUnit> m_VoltageProvider;
        private readonly Func<int?> m_FuseCountProvider;

        public FitsFuseFilter(Func<IFuseDetails> fuseProvider, Func<ValueWithUnit> voltageProvider, Func<int?> fuseCountProvider)
        {
            m_FuseProvider = fuseProvider;
            m_VoltageProvider = voltageProvider;
            m_FuseCountProvider = fuseCountProvider;
        }

        public bool Matches(IFuseHolder value)
        {
            var fuse = m_FuseProvider();

            // With no fuse chosen there is nothing to fit, so every holder passes, null included.
            if (fuse == null)
                return true;

            // A null count is treated as not single.
            var isSingleFuse = m_FuseCountProvider() == 1;

            return value?.FitsFuse(fuse, isSingleFuse, m_VoltageProvider()) ?? false;
        }
    }
}
