/*
 * Offers the S7300 migration-target list during the options phase. When fires only while no
 * OptionRulePassedFact for this rule exists and an S7_300 source device is present. Then adds a
 * single-selection list to General_Group and inserts that fact. The list's value is preselected,
 * which is what lets S7300CreateDeviceRule's When find a selected target.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Option = Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Option;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7300
{
    public class S7300MigrationTargetRule : BaseOptionsPhaseRule
    {
        /// <summary>
        /// Builds the S7300_MigrationTargetChoice list with one value, S7300_MigrationTarget_S71500
        /// labelled Controller-1500, selected by default. As the only selected value, its id is
        /// what GetMigrationTarget and S7300CreateDeviceRule pick up.
        /// </summary>
        private static Option CreateMigrationTargetListOption()
        {
            var singleSelectionList = MigrationFactory.CreateSingleSelectionListOption(Ids.S7300_MigrationTargetChoice, "Migration.MigrationTargetS7300");

            var s71500Option = MigrationFactory.CreateSelectionOption(Ids.S7300_MigrationTarget_S71500, "Controller-1500", null);
            s71500Option.IsSelected = true;

            // currently only 1500 target option is available. Add/Enable more options to allow more targets
            singleSelectionList.AddValues(s71500Option);

            return singleSelectionList;
        }

        public override void Then()
        {
            base.Then();

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            var generalGroup = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.General_Group) as OptionGroup;
            if (generalGroup == null)
            {
                // Thrown before the list is added or the passed fact is inserted, so the rule can
                // fire again later.
                throw new MigrationException("No General_Group in OptionGroupsFact");
            }

            generalGroup.AddIdentifiable(CreateMigrationTargetListOption());

            // Stops later evaluations from adding a second target list to the group.
            FactLocator.Insert(new OptionRulePassedFact<S7300MigrationTargetRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (FactLocator.Exists<OptionRulePassedFact<S7300MigrationTargetRule>>(this))
            {
                return false;
            }

            // First throws InvalidOperationException if no MigrationSourceFact exists.
            var hasS7300 = FactLocator.Resolve<MigrationSourceFact>(this).First().Devices.Any(device => device.DeviceTypeId == "S7_300");

            return hasS7300;
        }
    }
}
