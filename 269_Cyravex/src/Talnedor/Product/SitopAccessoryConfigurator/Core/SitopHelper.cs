/*
 * Finds the device's articles that belong to the "SelectivityModule" group, and copies a list of
 * module numbers into the configurator's module list elements. UpdateModules pairs the two lists
 * by index and only resets an element's count when its number changes.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core
{
    public static class SitopHelper
    {
        public static IEnumerable<Article> GetAllSelectivityModules(ISolutionGraph solutionGraph, Device sitopDevice, IGroupService groupService)
        {
            // The group check runs once per article, on its Mlfb, against the group name
            // "SelectivityModule".
            return sitopDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(art => groupService.IsMemberOfGroup(art.Mlfb, "SelectivityModule"));
        }

        /// <summary>
        /// The loop bound is mlfbs.Count, so modulesItems must hold at least as many elements.
        /// Extra elements beyond that are left untouched.
        /// </summary>
        public static void UpdateModules(IGraph model, IReadOnlyList<string> mlfbs, IReadOnlyList<UserSelectionConfiguratorListElement> modulesItems)
        {
            for (int i = 0; i < mlfbs.Count; i++)
            {
                UserSelectionConfiguratorListElement element = modulesItems[i];
                string mlfb = mlfbs[i];

                UserSelectionConfiguratorOptionalString moduleMlfbOption = StructureHelper.GetModuleMlfbOption(model, element);
                // If the number is unchanged, the user's count is kept and only a missing count is
                // set to 0. For example, an element holding "A" with count 3 that receives "A"
                // stays at 3.
                if (moduleMlfbOption.ValueIsEqualTo(mlfb))
                {
                    UserSelectionConfiguratorOptionalInt moduleCountOption = StructureHelper.GetModuleCountOption(model, element);
                    if (!moduleCountOption.HasValue)
                    {
                        moduleCountOption.Value = 0;
                    }
                }
                else
                {
                    // A new number makes the old count meaningless, so the count is reset to 0
                    // together with the number change.
                    moduleMlfbOption.Value = mlfb;
                    StructureHelper
                        .GetModuleCountOption(model, element)
                        .Value = 0;
                }
            }
        }
    }
}
