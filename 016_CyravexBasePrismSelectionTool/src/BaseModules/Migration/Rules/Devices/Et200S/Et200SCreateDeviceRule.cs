/*
 * Migrates ET200_S devices into the target types selected in the ET200S target-choice option. When
 * collects ET200_S devices from all migration source facts, finds the choice option by
 * Ids.ET200S_MigrationTargetChoice and requires at least one selected entry. Only after all checks
 * pass does it record the devices, the option groups fact and the choice option as constraints.
 * Then reads those three objects back through GetWhenResultObjects and migrates each device with
 * the inherited MigrateToTargetDevices, naming it through GetSafeMigratedDeviceName.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200S
{
    /// <summary>
    /// Migriert ET200S Devices in die gewählten Ziel-Devices.
    /// </summary>
    public class Et200SCreateDeviceRule : BaseEt200CreateDeviceRule
    {
        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();

            // This is the whole filtered sequence of ET200_S devices that When stored, not a
            // single device.
            var sourceDevice = GetWhenResultObjects<IEnumerable<Device>>().FirstOrDefault();
            if (sourceDevice == null)
            {
                throw new MigrationException("no devices of typ et200s");
            }

            var optionGroupsFact = GetWhenResultObjects<OptionGroupsFact>().FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            // The choice option comes from the constraints rather than a fresh lookup, so it is
            // the same instance When checked.
            var migrationChoice =
                GetWhenResultObjects<ValuesOption<ISelectionOption>>().FirstOrDefault();
            if (migrationChoice == null)
            {
                throw new MigrationException("No types of target devices set.");
            }

            foreach (var device in sourceDevice)
            {
                MigrateToTargetDevices(
                        migrationChoice,
                        device,
                        GetSafeMigratedDeviceName(optionGroupsFact, device));
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // ToList together with the Any check lets an empty result return false instead of
            // throwing, unlike the First() calls in the ET200M rules.
            var migrationObjects = FactLocator.Resolve<MigrationSourceFact>(this).ToList();

            if (!migrationObjects.Any())
            {
                return false;
            }

            // A deferred query over every source fact's devices. The Any check below enumerates
            // it, and Then enumerates it again through the stored constraint.
            var devices = migrationObjects.SelectMany((MigrationSourceFact fact) => fact.Devices)
                    .Where((Device device) => device.DeviceTypeId == "ET200_S");

            if (!devices.Any())
            {
                return false;
            }

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                return false;
            }

            var existingMigrationChoice =
                    ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.ET200S_MigrationTargetChoice)
                            as ValuesOption<ISelectionOption>;
            if (existingMigrationChoice == null)
            {
                return false;
            }

            // Example: the default list [ET 200SP selected] makes All(!IsSelected) false, so the
            // rule continues; if the user deselects it, All is true and the rule does not fire.
            if (existingMigrationChoice.Values.All((value) => !value.IsSelected))
            {
                return false;
            }

            // Constraints are added only after every check has passed, with the types Then asks
            // for: IEnumerable<Device>, OptionGroupsFact and ValuesOption<ISelectionOption>.
            WhenResults.Add(new RuleConstraint(devices, this));
            WhenResults.Add(new RuleConstraint(optionGroupsFact, this));
            WhenResults.Add(new RuleConstraint(existingMigrationChoice, this));

            return true;
        }
    }
}
