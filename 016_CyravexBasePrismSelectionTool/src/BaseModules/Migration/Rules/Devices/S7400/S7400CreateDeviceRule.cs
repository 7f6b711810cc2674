/*
 * Creates migrated devices for S7_400 source devices once an S7400 migration target is selected.
 * When requires the inherited check, at least one S7_400 device, an OptionGroupsFact and a
 * selected value in the S7400_MigrationTargetChoice list. It stores the option groups as a
 * RuleConstraint so that Then works on the same fact via GetWhenResultObjects. Then passes each
 * S7_400 device to MigrateToTargetDevices with the selected target.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7400
{
    public class S7400CreateDeviceRule : BaseS7x00CreateDeviceRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // First throws InvalidOperationException when no MigrationSourceFact exists, before
            // the option-group check is reached.
            var hasS7400 = FactLocator.Resolve<MigrationSourceFact>(this).First().Devices.Any(device => device.DeviceTypeId == "S7_400");

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                return false;
            }

            var s7400MigrationTargetChoice = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.S7400_MigrationTargetChoice) as ValuesOption<ISelectionOption>;

            // Recorded before the target check, so the constraint is added even when When ends up
            // false.
            WhenResults.Add(new RuleConstraint(optionGroupsFact, this));

            if (hasS7400 && s7400MigrationTargetChoice != null)
            {
                return s7400MigrationTargetChoice.Values.Any(vo => vo.IsSelected);
            }

            return false;
        }

        public override void Then()
        {
            base.Then();

            var optionGroupsFact = GetWhenResultObjects<OptionGroupsFact>().FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            // Read again from the constrained fact. A list that has gone missing since When ran
            // raises MigrationException.
            var s7400MigrationTargetChoice = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.S7400_MigrationTargetChoice) as ValuesOption<ISelectionOption>;
            if (s7400MigrationTargetChoice == null)
            {
                throw new MigrationException("No SingleSelectionListOption for target choice");
            }

            var migrationSource = FactLocator.Resolve<MigrationSourceFact>(this).FirstOrDefault();
            if (migrationSource == null)
            {
                return;
            }

            // Only source devices of type S7_400 are passed on.
            foreach (var device in migrationSource.Devices.Where(d => d.DeviceTypeId == "S7_400"))
            {
                // Evaluated on each pass but always gives the same id. With no selected value, no
                // device is migrated.
                var selectedMigrationTarget = s7400MigrationTargetChoice.Values.FirstOrDefault(item => item.IsSelected)?.Id;

                if (selectedMigrationTarget != null)
                {
                    MigrateToTargetDevices(selectedMigrationTarget.Value, device, GetSafeMigratedDeviceName(optionGroupsFact, device));
                }
            }
        }
    }
}
