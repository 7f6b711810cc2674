/*
 * Keeps only fuse table rows whose Mlfb is in the set given at construction. A null array gives an
 * empty set, so no row matches.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FeederMlfbResultsPostFilter : IFilter<IecFusesTableElement>
    {
        private readonly HashSet<string> m_AllowedMlfbs;
        public FeederMlfbResultsPostFilter(string[] allowedMlfbs)
        {
            m_AllowedMlfbs = allowedMlfbs?.ToHashSet() ?? new();
        }

        public bool Matches(IecFusesTableElement value)
        {
            // The set uses the default string comparer, so the lookup is ordinal and
            // case-sensitive. A null row is rejected before the lookup.
            return value != null && m_AllowedMlfbs.Contains(value.Mlfb);
        }
    }
}
