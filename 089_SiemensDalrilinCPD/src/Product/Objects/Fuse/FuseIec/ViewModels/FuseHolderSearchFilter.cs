/*
 * Keeps fuse holders whose Mlfb begins with the search text, ignoring case, using the search value
 * and refresh action held by SearchFilterBase.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    [Stateless]
    public class FuseHolderSearchFilter : SearchFilterBase, IFilter<IFuseHolder>
    {
        public FuseHolderSearchFilter(Action refreshAction)
        {
            m_RefreshAction = refreshAction;
        }

        public bool Matches(IFuseHolder value)
        {
            if (value == null)
                return false;
            // A null search text becomes empty, and every string starts with the empty string, so
            // all non-null holders match.
            return value.Mlfb.StartsWith(m_SearchValue ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
