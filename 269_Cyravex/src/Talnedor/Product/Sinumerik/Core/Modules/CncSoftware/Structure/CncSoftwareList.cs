/*
 * Lists the provider's CNC software that is compatible with the model's selected CNC variant and
 * splits it into single-choice items and items that allow multiples. Both compatibility and the
 * multiples flag come from the CncSoftwareFilter with a matching Mlfb, so software without a
 * filter is dropped. Values and ValuesWithCount rebuild the sorted list on every enumeration, and
 * each item is bound to the shared model.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure
{
    internal class CncSoftwareList
    {
        private readonly FilterSoftwareModel   _model;
        private readonly ISinumerikDataProvider     _provider;
        private readonly List<CncSoftwareFilter> _softwareFilters;

        public CncSoftwareList(FilterSoftwareModel model, ISinumerikDataProvider provider, IEnumerable<CncSoftwareFilter> cncSoftwareFilters)
        {
            _model   = model;
            _provider = provider;
            // The filters are copied into a list once, so the input sequence is enumerated only
            // here.
            _softwareFilters = cncSoftwareFilters.ToList();
        }

        public IEnumerable<CncSoftwareItem> Values => GetValues().Where(x => !IsMultiplesAllowed(x)).Select(id => new CncSoftwareItem(id, _model));

        public IEnumerable<CncSoftwareItem> ValuesWithCount => GetValues().Where(IsMultiplesAllowed).Select(id => new CncSoftwareItem(id, _model));

        private IEnumerable<string> Filter(IEnumerable<string> software)
        {
            return software.Where(mlfb => IsCompatible(mlfb, _model.SelectedCncVariant));
        }

        private IEnumerable<string> GetValues()
        {
            var cncSw = _provider.CncSoftware();

            // OrderBy uses the default string comparer, which is culture-sensitive.
            return Filter(cncSw).OrderBy(m => m);
        }

        private bool IsCompatible(CncSoftwareFilter filter, Variant selectedCncVersion)
        {
            return filter.FilterVariants.Contains(selectedCncVersion);
        }

        private bool IsCompatible(string mlfb, Variant selectedCncVersion)
        {
            // If several filters share an Mlfb, only the first one is consulted here and in
            // IsMultiplesAllowed.
            var cncSoftwareFilter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);
            if (cncSoftwareFilter == null)
                return false;
            return IsCompatible(cncSoftwareFilter, selectedCncVersion);
        }

        private bool IsMultiplesAllowed(string mlfb)
        {
            var cncSoftwareFilter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);
            return cncSoftwareFilter?.MultiplesAllowed ?? false;
        }
    }
}
