/*
 * Offers the fuse sizes supported by fuse holders as filter choices and keeps only holders
 * supporting the chosen size. The choices come from holders that pass every other filter in the
 * shared set. They are flattened, de-duplicated and ordered by FuseSizeComparer, so this filter's
 * list narrows as other filters are set.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    [Stateless]
    public class FuseSizeFilterViewModel : FilterViewModel<string, IFuseHolder>
    {
        private readonly Func<IFuseHolder, IEnumerable<string>> m_ElementsProvider;

        public override IEnumerable<string> AvailableValues
        {
            get
            {
                // Excluding this filter keeps its own selection from hiding alternative sizes. A
                // holder whose provider returns null adds no sizes.
                return m_UnfilteredElements
                    .Where(e => m_AllFilters.ExceptItem(this).All(x => x.Matches(e)))
                    .SelectMany(e => m_ElementsProvider(e) ?? Enumerable.Empty<string>())
                    .Distinct()
                    .OrderBy(e => e, m_FuseSizeComparer);
            }
        }

        private readonly FuseSizeComparer m_FuseSizeComparer = new FuseSizeComparer();

        public FuseSizeFilterViewModel(Func<IFuseHolder, IEnumerable<string>> elementsProvider, IEnumerable<IFuseHolder> unfilteredElements, HashSet<IFilter<IFuseHolder>> allFilters, Action updateAction)
            : base(null, unfilteredElements, allFilters, updateAction)
        {
            m_ElementsProvider = elementsProvider;
        }

        public override bool Matches(IFuseHolder value)
        {
            // No selection accepts every holder. With a selection, a holder with no size list
            // fails.
            if (SelectedValue == null)
                return true;

            var elements = m_ElementsProvider(value);

            if (elements == null)
                return false;

            return elements.Contains(SelectedValue);
        }
    }
}
