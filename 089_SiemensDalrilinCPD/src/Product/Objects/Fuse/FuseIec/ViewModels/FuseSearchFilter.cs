/*
 * Matches fuse table rows whose Mlfb starts with the search text, ignoring case. The refresh
 * action goes into the base class field.
 */
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FuseSearchFilter : SearchFilterBase, IFilter<IecFusesTableElement>
    {
        public FuseSearchFilter(Action refreshAction)
        {
            m_RefreshAction = refreshAction;
        }

        public bool Matches(IecFusesTableElement value)
        {
            // Empty or null search text matches every row, since any string starts with the empty
            // string. A null row gives false.
            return value?.Mlfb.StartsWith(m_SearchValue ?? string.Empty, StringComparison.OrdinalIgnoreCase) ?? false;
        }
    }
}
