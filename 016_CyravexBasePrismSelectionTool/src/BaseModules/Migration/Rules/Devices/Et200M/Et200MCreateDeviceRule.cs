/*
 * Migrates ET200_M source devices into the target device types chosen in the ET200M target-choice
 * option. When checks that ET200_M devices exist and that at least one target entry is selected,
 * and it records the option groups fact as a constraint. Then reads that fact back, looks up the
 * choice option again and passes each source device to the inherited MigrateToTargetDevices,
 * together with a name from GetSafeMigratedDeviceName. The choice option is the one
 * Et200MMigrationTargetRule adds to the general group, so this rule cannot fire before that option
 * exists.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200M
{
    /// <inheritdoc/>
    public class Et200MCreateDeviceRule : BaseEt200CreateDeviceRule
    {
        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();

            // Reads back the option groups fact that When recorded as a constraint; if it is
            // absent, the rule throws instead of continuing.
            var optionGroupsFact = GetWhenResultObjects<OptionGroupsFact>().FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            var migrationChoice =
                    ModelQueryHelper.GetIdentifiable(
                            optionGroupsFact.OptionGroups,
                            Ids.ET200M_MigrationTargetChoice) as ValuesOption<ISelectionOption>;
            if (migrationChoice == null)
            {
                throw new MigrationException("No MultiSelectionListOption for target choice");
            }

            // A missing migration source is not an error here: the rule returns without migrating
            // anything, while missing options throw.
            var migrationSource =
                    FactLocator.Resolve<MigrationSourceFact>(this).FirstOrDefault();
            if (migrationSource == null)
            {
                return;
            }

            // The loop does not filter by DeviceTypeId; When only ensures that at least one
            // ET200_M device is present.
            foreach (var sourceDevice in migrationSource.Devices)
            {
                MigrateToTargetDevices(
                        migrationChoice,
                        sourceDevice,
                        GetSafeMigratedDeviceName(optionGroupsFact, sourceDevice));
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // First() throws if there is no MigrationSourceFact, and only the first fact's devices
            // are inspected.
            var hasEt200MDevices = FactLocator.Resolve<MigrationSourceFact>(this)
                    .First()
                    .Devices.Any((Device device) => device.DeviceTypeId == "ET200_M");

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                return false;
            }

            var migrationChoice =
                    ModelQueryHelper.GetIdentifiable(
                            optionGroupsFact.OptionGroups,
                            Ids.ET200M_MigrationTargetChoice) as ValuesOption<ISelectionOption>;
            // The constraint is recorded before the device and selection checks, so it is added
            // even when When then returns false.
            WhenResults.Add(new RuleConstraint(optionGroupsFact, this));

            if (hasEt200MDevices && migrationChoice != null)
            {
                // With the default list from Et200MMigrationTargetRule, [ET 200MP selected], this
                // returns true; if the user clears that entry, it returns false.
                return migrationChoice.Values.Any((ISelectionOption vo) => vo.IsSelected);
            }

            return false;
        }
    }
}
