using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Service class provides methods for SmartFilter.
    /// </summary>
    public interface ISmartFilterService
    {
        /// <summary>
        /// Provides filter values for the given filter parameter from all articles of the given device type, which are in the shared group intersection of the filter values alreday given.
        /// </summary>
        /// <param name="deviceType">Current device type, e.g. CPU 1518F.</param>
        /// <param name="filterParameter">Filter parameter to get filter values for.</param>
        /// <returns>SmartFilter for given filter parameter.</returns>
        SmartFilterGroup GetFilterForDeviceTypeAtCatalogPosition(DeviceType deviceType, SmartFilterServiceParameter filterParameter);

        /// <summary>
        /// Filters given mlfbs with given activeFilterCriteria.
        /// </summary>
        /// <param name="mlfbsToFilter">MLFBs to filter with selected criteria.</param>
        /// <param name="articleProperties">properties with values of all mlfbsToFilter</param>
        /// <param name="activeFilterCriteria">Criteria, which should be used to filter mlfbsToFilter</param>
        /// <returns>All given mlfbsToFilter which satisfy the activeFilterCriteria</returns>
        IEnumerable<string> GetFilteredArticles(IEnumerable<string> mlfbsToFilter, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, IEnumerable<ISmartFilterCriterion> activeFilterCriteria);

        /// <summary>
        /// Provides filter values for all articles of the given device type, which are in the shared group intersection of the graph's MLFB.
        /// </summary>
        /// <param name="deviceType">Current device type, e.g. CPU 1518F.</param>
        /// <param name="filterParameter">Filter parameter to get filter values for.</param>
        /// <returns>SmartFilters for given device type.</returns>
        IEnumerable<SmartFilterGroup> GetFiltersForArticlesInDeviceType(DeviceType deviceType, SmartFilterServiceParameter filterParameter);

        /// <summary>
        /// Checks if there are articles, which satisfy the given filterCriterion and satisfy the current filters (filterCriteria). 
        /// </summary>
        /// <param name="mlfbsToFilter">MLFBs to filter with selected criteria.</param>
        /// <param name="articleProperties">properties with values of all mlfbsToFilter</param>
        /// <param name="currentFilterCriteria">Criteria, which should be used to filter mlfbsToFilter</param>
        /// <param name="additionalFilterCriterion">Criterion to check</param>
        /// <returns>True, if there are more articles, which satisfy the given activeFilterCriteria and the given filterCriterion, false otherwise.</returns>
        bool HasArticlesSatisfyingAdditionalCriterion(IEnumerable<string> mlfbsToFilter, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, IEnumerable<ISmartFilterCriterion> currentFilterCriteria, ISmartFilterCriterion additionalFilterCriterion);
    }
}
