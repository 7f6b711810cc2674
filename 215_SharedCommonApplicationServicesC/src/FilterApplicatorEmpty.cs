/*
 * Implements every filter check as returning true, so any suitability result, mode, utilization,
 * ratio or order number, null included, passes. Using it in place of the settings-based applicator
 * turns all four checks off.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;

namespace Shared.Common.ApplicationServices.Commons;

public class FilterApplicatorEmpty : IFilterApplication
{
    public FilterApplicatorEmpty()
    {
    }

    public bool IsFilterFulfilled_Suitability(ValidationResult result, SuitabilityFilterApplicationMode applicationMode)
    {
        return true;
    }

    public bool IsFilterFulfilled_ThermalUtilization(double thermalUtilization)
    {
        return true;
    }

    public bool IsFilterFulfilled_InertiaRatio(double inertiaRatio)
    {
        return true;
    }

    public bool IsFilterFulfilled_ArticleNumber(string orderNumber)
    {
        return true;
    }
}
