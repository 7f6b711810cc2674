/*
 * Checks one candidate at a time against product filter settings given at construction: a
 * suitability check steered by a mode, two numeric range checks and a text match on the order
 * number. Each check passes when its filter is absent or empty, so a setting only narrows the
 * result once it is filled in.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;

namespace Shared.Common.ApplicationServices.Commons;

public class FilterApplicator4Find : IFilterApplication
{
    private readonly ProductFilterSettings _productFilters;

    public FilterApplicator4Find(ProductFilterSettings productFilters)
    {
        _productFilters = productFilters;
    }

    /// <summary>
    /// Normal mode filters only when exactly one of Suitables and NonSuitables is selected.
    /// AlwaysDropNonSuitables rejects unsuitable results whatever is selected.
    /// OnlyDropNonSuitablesIfNeeded rejects them unless NonSuitables is selected.
    /// </summary>
    public bool IsFilterFulfilled_Suitability(ValidationResult result, SuitabilityFilterApplicationMode applicationMode)
    {
        var filterSuitabilityIsChecked =
            _productFilters.Suitability.Contains(BaseTypeSuitabilityFilters.Suitables);
        var filterUnsuitabilityIsChecked =
            _productFilters.Suitability.Contains(BaseTypeSuitabilityFilters.NonSuitables);

        //if no filter is set, then no filter can reject this object
        if (_productFilters.Suitability.Count == 0) return true;

        switch (applicationMode)
        {
            case SuitabilityFilterApplicationMode.Normal:
                // With both options selected, or neither, nothing is rejected here. For example,
                // with only Suitables selected, an unsuitable result returns false.
                if ((!filterSuitabilityIsChecked || !filterUnsuitabilityIsChecked))
                {
                    if (filterSuitabilityIsChecked && !StateTranslator.IsResultStateSuitable(result)) return false;
                    if (filterUnsuitabilityIsChecked && StateTranslator.IsResultStateSuitable(result)) return false;
                }

                break;

            case SuitabilityFilterApplicationMode.AlwaysDropNonSuitables:
                if (!StateTranslator.IsResultStateSuitable(result)) return false;
                break;

            case SuitabilityFilterApplicationMode.OnlyDropNonSuitablesIfNeeded:
                if (!filterUnsuitabilityIsChecked && !StateTranslator.IsResultStateSuitable(result)) return false;
                break;

            default:
                throw new System.ArgumentException($"Unexpected FilterApplicationMode: {applicationMode}");
        }

        return true;
    }

    /// <summary>
    /// Without a thermal utilization filter every value passes; otherwise the value must lie
    /// between its MinValue and MaxValue as SZMath judges it.
    /// </summary>
    public bool IsFilterFulfilled_ThermalUtilization(double thermalUtilization)
    {
        var isFulfilled = true;

        if (_productFilters.ThermalUtilization != null)
            isFulfilled = SZMath.IsValueWithinRange(_productFilters.ThermalUtilization.MinValue,
                _productFilters.ThermalUtilization.MaxValue, thermalUtilization);

        return isFulfilled;
    }

    public bool IsFilterFulfilled_InertiaRatio(double inertiaRatio)
    {
        // Only the first range entry with this criteria id counts; without one, every ratio
        // passes.
        var inertiaRatioFilter = _productFilters.RangeFilter.FirstOrDefault(x => x.CriteriaId == "ID_InertiaRatio");
        var isFulfilled = true;

        if (inertiaRatioFilter != null) isFulfilled = SZMath.IsValueWithinRange(inertiaRatioFilter.MinValue, inertiaRatioFilter.MaxValue, inertiaRatio);

        return isFulfilled;
    }

    /// <summary>
    /// An empty order number always passes, as does a missing or blank article filter. The filter
    /// is uppercased and stripped of dashes, spaces and tabs, but the order number is stripped only
    /// of spaces and dashes. An ordinal, case-sensitive substring test then runs: filter "ab-1"
    /// becomes "AB1" and matches order "XAB 1-2", which becomes "XAB12".
    /// </summary>
    public bool IsFilterFulfilled_ArticleNumber(string orderNumber)
    {
        if (string.IsNullOrWhiteSpace(orderNumber)) return true;

        var orderNumberWithoutSpaceAndDash =
            orderNumber.Replace(" ", "").Replace("-", "");
        var motorArticleNumber = _productFilters.PureTextFilter.FirstOrDefault(x => x.CriteriaId == "ID_MotorArticleNumber");
        if (motorArticleNumber == null) return true;
        var filterString = motorArticleNumber.TextValue;
        filterString = filterString.ToUpper().Replace("-", string.Empty, System.StringComparison.InvariantCulture)
                                                .Replace(" ", string.Empty, System.StringComparison.InvariantCulture)
                                                .Replace("\t", string.Empty, System.StringComparison.InvariantCulture);
        if (string.IsNullOrWhiteSpace(filterString)) return true;

        if (orderNumberWithoutSpaceAndDash.Contains(filterString)) return true;

        return false;
    }
}
