/*
 * Removes options, categories and groups from decision-graph sequences by their SelectionTypeId
 * whenever a feature is in one chosen mode. Each subclass supplies the ids to drop and the feature
 * and mode that turn filtering on. Each of the three public methods asks the feature service for
 * the current mode at call time. If that mode differs from the configured one, the input sequence
 * comes back unchanged. Otherwise a lazy Where drops every item whose id is in the matching
 * subclass list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.Model.DecisionGraphFilters.FeatureFilters.Filters
{
    internal abstract class DecisionGraphFeatureFilterBase : IDecisionGraphFilter
    {
        private IFeatureService _featureService;
        private readonly Feature _feature;
        private readonly FeatureMode _filterMode;

        protected DecisionGraphFeatureFilterBase(IFeatureService featureService, Feature feature, FeatureMode filterMode)
        {
            _featureService = featureService;
            _feature = feature;
            _filterMode = filterMode;
        }

        protected abstract IEnumerable<string> OptionSelectionTypeIdsToFilter { get; }
        protected abstract IEnumerable<string> CategorySelectionTypeIdsToFilter { get; }
        protected abstract IEnumerable<string> GroupSelectionTypeIdsToFilter { get; }

        public IEnumerable<SelectionOption> GetFilteredOptions(IEnumerable<SelectionOption> fromOptions) =>
            !ShouldFilter()
                ? fromOptions
                : fromOptions.Where(o => !OptionSelectionTypeIdsToFilter.Contains(o.SelectionTypeId));

        public IEnumerable<SelectionCategory> GetFilteredCategories(IEnumerable<SelectionCategory> fromCategories) =>
            !ShouldFilter()
                ? fromCategories
                : fromCategories.Where(o => !CategorySelectionTypeIdsToFilter.Contains(o.SelectionTypeId));

        /// <summary>
        /// Filtering is active only when the feature's current mode equals the mode given to the
        /// constructor; any other mode lets every item through.
        /// </summary>
        private bool ShouldFilter() => _featureService.GetMode(_feature) == _filterMode;

        public IEnumerable<SelectionGroup> GetFilteredGroups(IEnumerable<SelectionGroup> fromGroups) =>
            !ShouldFilter()
                ? fromGroups
                : fromGroups.Where(o => !GroupSelectionTypeIdsToFilter.Contains(o.SelectionTypeId));
    }
}
