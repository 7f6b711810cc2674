/*
 * Checks that the module width of each migrated device does not exceed the maximum width set in
 * the migration options. After all devices are migrated, Then walks every migration candidate and
 * sets it as MigrationInfoManager's current target. It compares the calculated width with the
 * limit in millimetres and records an error when the width is larger. Missing facts or a candidate
 * without a device throw, so the pass marker is then not inserted.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

public class WidthLimitRule : BaseCreateMigrationRule
{
    private void CheckAllSolutionGraphs()
    {
        var migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
        if (migratedSolutionGraphFact is null)
        {
            throw new MigrationException("No MigratedSolutionGraphFact available.");
        }

        var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
        if (optionGroupsFact is null)
        {
            throw new MigrationException("No OptionGroupsFact available.");
        }

        foreach (var migrationCandidate in migratedSolutionGraphFact.MigrationCandidates)
        {
            var migratedDevice = migrationCandidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
            if (null == migratedDevice)
            {
                throw new MigrationException("No migrated device?");
            }

            MigrationInfoManager.CurrentMigrationTarget = migratedDevice;

            CheckWidth(migratedDevice, migrationCandidate.SolutionGraph, optionGroupsFact.OptionGroups);
        }

        // Cleared once every candidate has been checked.
        MigrationInfoManager.CurrentMigrationTarget = null;
    }

    private void CheckWidth(
        Device migratedDevice,
        ISolutionGraph solutionGraph,
        IEnumerable<OptionGroup> optionGroups)
    {
        // The width is calculated before the limit is read, so it is computed even when no limit
        // is set.
        var width = migratedDevice.CalculateDimensionModulesWidth(
                solutionGraph,
                ProductService)
            .ValueWithUnit;
        // Without a max-width IntegerOption the check ends with no log entry, unlike a limit of
        // zero or below, which logs.
        if (ModelQueryHelper.GetIdentifiable(optionGroups, Ids.MigrationOption_MaxDeviceWidth) is not IntegerOption
            maxDeviceWith)
        {
            return;
        }

        if (maxDeviceWith.Value > 0)
        {
            // The integer limit becomes a millimetre value through its string form. Example: 480
            // becomes 480 mm, so a width of 500 mm records MaxAllowedWidthExceeded while exactly
            // 480 mm does not, since only a strictly larger width fails.
            var maxWidth = ValueWithUnit.Create(
                maxDeviceWith.Value.ToString(),
                Unit.MilliMeter);
            if (width > maxWidth)
            {
                MigrationInfoManager.AddError(migratedDevice, "Migration.MaxAllowedWidthExceeded");
            }
        }
        else
        {
            GLog.Info(new object(), "No max. width specified for migrated device");
        }
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        CheckAllSolutionGraphs();
        
        // Reached only if no exception was thrown while checking the candidates.
        FactLocator.Insert(new RulePassedFact<WidthLimitRule>(), this);
        
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return FactLocator.Exists<AllDevicesMigratedFact>(this);
    }
}
