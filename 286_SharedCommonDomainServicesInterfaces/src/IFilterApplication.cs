using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;

namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// Applies the user's product filters to a search result (suitability, thermal utilization, inertia ratio,
/// article number); each check tells whether the value passes the filter.
/// </summary>
public interface IFilterApplication
{
    bool IsFilterFulfilled_Suitability(ValidationResult result, SuitabilityFilterApplicationMode applicationMode = SuitabilityFilterApplicationMode.Normal);

    bool IsFilterFulfilled_ThermalUtilization(double thermalUtilization);

    bool IsFilterFulfilled_InertiaRatio(double inertiaRatio);

    bool IsFilterFulfilled_ArticleNumber(string orderNumber);
}
