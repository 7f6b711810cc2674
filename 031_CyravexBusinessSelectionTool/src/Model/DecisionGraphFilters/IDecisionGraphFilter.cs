/*
 * Declares one filter method each for options, categories and groups; every method maps an input
 * sequence to a sequence of the same element type.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.DecisionGraphFilters
{
    public interface IDecisionGraphFilter
    {
        IEnumerable<SelectionOption> GetFilteredOptions(IEnumerable<SelectionOption> fromOptions);

        IEnumerable<SelectionCategory> GetFilteredCategories(IEnumerable<SelectionCategory> fromCategories);

        IEnumerable<SelectionGroup> GetFilteredGroups(IEnumerable<SelectionGroup> fromGroups);
    }
}
