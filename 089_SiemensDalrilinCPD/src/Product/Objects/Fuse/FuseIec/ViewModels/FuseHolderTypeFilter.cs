/*
 * A type filter for fuse holders. It offers only the types of holders that pass the set's
 * FitsFuseFilter and matches a type while ignoring case.
 */
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FuseHolderTypeFilter : FilterViewModel<string, IFuseHolder>
    {
        /// <summary>
        /// With no FitsFuseFilter in the set, every holder counts. Distinct here is case-sensitive,
        /// although matching is not.
        /// </summary>
        public override IEnumerable<string> AvailableValues 
            => m_UnfilteredElements.Where(fh => m_AllFilters.OfType<FitsFuseFilter>().FirstOrDefault()?.Matches(fh) ?? true)
            .Select(x => x.Type).Distinct();

        public FuseHolderTypeFilter(Func<IFuseHolder,string> elementSelector,IEnumerable<IFuseHolder> unfilteredElements, HashSet<IFilter<IFuseHolder>> allFilters, Action updateAction) :
            base(elementSelector, unfilteredElements, allFilters, updateAction, FilterByType)
        {
        }

        private static bool FilterByType(IFuseHolder element, string type)
        {
            return element.Type.Equals(type, StringComparison.OrdinalIgnoreCase);
        }
    }
}
