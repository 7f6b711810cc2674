/*
 * Adds the ET200S target-choice list to the general option group, with ET 200SP as its only entry
 * and preselected. When fires while the first migration source fact contains an ET200_S device and
 * no OptionRulePassedFact for this rule exists. Then inserts that fact after adding the list, so
 * the list is added only once. Et200SCreateDeviceRule reads the list back by
 * Ids.ET200S_MigrationTargetChoice and requires a selected entry before migrating.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Option = Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Option;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200S
{
    /// <inheritdoc/>
    public class Et200SMigrationTargetRule : BaseMigrationRule
    {
        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Then sets this fact, which keeps the list from being added to the group a second
            // time.
            if (FactLocator.Exists<OptionRulePassedFact<Et200SMigrationTargetRule>>(this))
            {
                return false;
            }

            // First() throws when there is no MigrationSourceFact; only the first fact's devices
            // are checked.
            return FactLocator
                    .Resolve<MigrationSourceFact>(this)
                    .First()
                    .Devices.Any((device) => device.DeviceTypeId == "ET200_S");
        }

        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            var optionGroup = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.General_Group)
                    as OptionGroup;
            // The list is attached to an existing general group; if that group is missing, the
            // rule throws.
            if (optionGroup == null)
            {
                throw new MigrationException("No General_Group in OptionGroupsFact");
            }

            optionGroup.AddIdentifiable(CreateMigrationTargetListOption());

            FactLocator.Insert(
                    new OptionRulePassedFact<Et200SMigrationTargetRule>(),
                    this);
        }

        private static Option CreateMigrationTargetListOption()
        {
            var migrationTargetListOption = MigrationFactory.CreateSingleSelectionListOption(
                    Ids.ET200S_MigrationTargetChoice,
                    "Migration.MigrationTargetET200S");

            var et200SP = MigrationFactory.CreateSelectionOption(
                    Ids.ET200S_MigrationTarget_ET200SP,
                    "ET 200SP");

            // Preselecting the only entry means Et200SCreateDeviceRule.When passes its selection
            // check unless the user clears it.
            et200SP.IsSelected = true;

            migrationTargetListOption.AddValues(et200SP);

            return migrationTargetListOption;
        }
    }
}
