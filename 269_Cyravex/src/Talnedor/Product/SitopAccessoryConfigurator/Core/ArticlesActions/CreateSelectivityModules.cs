/*
 * Turns the selectivity-module list into order lines. When current distribution is switched on,
 * each list element that has a count adds one (article number, 1) tuple per unit, in the list's
 * child order. The method is an iterator, so the model is read only while the caller enumerates
 * the result.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.ArticlesActions;

internal class CreateSelectivityModules : IArticleAction
{
    #region Public methods

    /// <summary>
    /// Yields nothing when the current distribution option is unset or false. In both cases the
    /// module list is never read.
    /// </summary>
    public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
    {
        UserSelectionConfiguratorOptionalBool currentDistributionOption = StructureHelper.GetCurrentDistributionOption(model);

        if (currentDistributionOption.HasValue)
        {
            if (!currentDistributionOption.Value)
                yield break;

            UserSelectionConfiguratorList selectivityModulesContainerOption = StructureHelper.GetSelectivityModulesListOption(model);
            IEnumerable<UserSelectionConfiguratorListElement> selectivityModules = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, selectivityModulesContainerOption);

            foreach (UserSelectionConfiguratorListElement selectivityModule in selectivityModules)
            {
                UserSelectionConfiguratorOptionalString articleNumber = StructureHelper.GetModuleMlfbOption(model, selectivityModule);
                UserSelectionConfiguratorOptionalInt count = StructureHelper.GetModuleCountOption(model, selectivityModule);

                // An element without a count is skipped; later elements with counts are still
                // processed.
                if (!count.HasValue)
                {
                    continue;
                }

                // A count of 3 on one element yields three separate tuples, each with quantity 1,
                // rather than one tuple with quantity 3. A count of zero or below yields none for
                // that element.
                for (int i = 0; i < count.Value; i++)
                {
                    yield return new Tuple<string, int>(articleNumber.Value, 1);
                }
            }
        }
    }

    #endregion Public methods
}
