/*
 * Base for rules that run only in the options phase: When passes only if the inherited check
 * passes and a MigrationPhaseOptionsOnlyFact exists. Static helpers let subclasses read the
 * selected migration target and find, test or remove option pages by id in an OptionGroupsFact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices
{
    public class BaseOptionsPhaseRule : BaseMigrationRule
    {
        /// <summary>
        /// Checks the five choice ids in array order and returns the Id of the first selected value
        /// of the first one found as a ValuesOption&lt;ISelectionOption&gt;. If both the S7300 and
        /// S7400 choices exist, the S7300 one wins. First throws InvalidOperationException if that
        /// list has no selected value.
        /// </summary>
        protected static Ids GetMigrationTarget(IReadOnlyCollection<OptionGroup> optionGroups)
        {
            var possibleMigrationTargets = new[]
            {
                Ids.ET200M_MigrationTargetChoice,
                Ids.ET200S_MigrationTargetChoice,
                Ids.S7300_MigrationTargetChoice,
                Ids.S7400_MigrationTargetChoice,
                Ids.ET200Eco_MigrationTargetChoice,
            };

            foreach (var targetChoice in possibleMigrationTargets)
            {
                var singleSelectionListOption = ModelQueryHelper.GetIdentifiable(optionGroups, targetChoice) as ValuesOption<ISelectionOption>;
                if (singleSelectionListOption != null)
                {
                    return singleSelectionListOption.Values.First(v => v.IsSelected).Id;
                }
            }

            throw new MigrationException("No target choice found");
        }

        protected static OptionGroup GetPage(OptionGroupsFact groupsFact, Ids pageId)
        {
            // Returns null when no group has the id; with duplicate ids the first match is used.
            return groupsFact.OptionGroups.FirstOrDefault(grp => grp.Id == pageId);
        }

        protected static bool HasPage(OptionGroupsFact groupsFact, Ids pageId)
        {
            return GetPage(groupsFact, pageId) != null;
        }

        protected static void RemovePage(OptionGroupsFact groupsFact, Ids pageId)
        {
            var page = GetPage(groupsFact, pageId);
            // A missing page is a no-op, and only the first group with that id is removed.
            if (page != null)
            {
                groupsFact.RemoveOptionGroup(page);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return FactLocator.Exists<MigrationPhaseOptionsOnlyFact>(this);
        }
    }
}
