/*
 * Builds the user-facing ET200M migration options and adds them to the general option group. The
 * first is a single-selection target list with ET 200MP preselected. The second chooses between 25
 * mm and standard modules, with 25 mm preselected. When fires only while the first migration
 * source fact contains an ET200_M device and no OptionRulePassedFact for this rule exists; Then
 * inserts that fact after adding both lists, so they are added only once. Et200MCreateDeviceRule
 * later finds the target list by Ids.ET200M_MigrationTargetChoice and reads which entries are
 * selected.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Option = Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Option;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200M
{
    /// <inheritdoc/>
    public class Et200MMigrationTargetRule : BaseMigrationRule
    {
        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Then sets this fact, which keeps the lists from being added to the group a second
            // time on later evaluations.
            if (FactLocator.Exists<OptionRulePassedFact<Et200MMigrationTargetRule>>(this))
            {
                return false;
            }

            // First() throws when there is no MigrationSourceFact; only the first fact's devices
            // decide whether the rule fires.
            return FactLocator
                    .Resolve<MigrationSourceFact>(this)
                    .First()
                    .Devices.Any((device) => device.DeviceTypeId == "ET200_M");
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
            // Both lists are attached to an existing general group; if that group is missing, the
            // rule throws rather than creating one.
            if (optionGroup == null)
            {
                throw new MigrationException("No General_Group in OptionGroupsFact");
            }

            optionGroup.AddIdentifiable(CreateMigrationTargetListOption());
            optionGroup.AddIdentifiable(Create25mmListOption());

            FactLocator.Insert(
                    new OptionRulePassedFact<Et200MMigrationTargetRule>(),
                    this);
        }

        /// <summary>
        /// Builds two entries under Ids.ET200MP_25MMModulesChoice. The 25 mm entry starts selected
        /// and the standard entry does not, so a user who changes nothing keeps 25 mm.
        /// </summary>
        private static Option Create25mmListOption()
        {
            var migrationTargetListOption = MigrationFactory.CreateSingleSelectionListOption(
                    Ids.ET200MP_25MMModulesChoice,
                    "Migration.TryUse25MMModules");

            var et200SP = MigrationFactory.CreateSelectionOption(
                    Ids.ET200MP_25MMModules_25MM,
                    "Migration.25MM.Use25MM");

            et200SP.IsSelected = true;

            migrationTargetListOption.AddValues(et200SP);

            var et200Standard = MigrationFactory.CreateSelectionOption(
                    Ids.ET200MP_25MMModules_Standard,
                    "Migration.25MM.UseStandard");

            migrationTargetListOption.AddValues(et200Standard);

            return migrationTargetListOption;
        }

        /// <summary>
        /// The list holds a single preselected entry, ET 200MP, so Et200MCreateDeviceRule.When
        /// finds a selected target unless the user clears it.
        /// </summary>
        private static Option CreateMigrationTargetListOption()
        {
            var migrationTargetListOption = MigrationFactory.CreateSingleSelectionListOption(
                    Ids.ET200M_MigrationTargetChoice,
                    "Migration.MigrationTargetET200M");

            var et200MP = MigrationFactory.CreateSelectionOption(
                    Ids.ET200M_MigrationTarget_ET200MP,
                    "ET 200MP");

            et200MP.IsSelected = true;

            migrationTargetListOption.AddValues(et200MP);

            return migrationTargetListOption;
        }
    }
}
