/*
 * Checks, once all devices are migrated, that the modules of each migrated device lie within the
 * temperature limits set in the migration options. CheckAllSolutionGraphs walks the migration
 * candidates and hands the shared option groups to CheckTemperatureLimits. That method checks only
 * when a min or max limit above zero is set and records an error on the device if any module
 * fails. Missing facts skip the check silently, and the pass marker is inserted afterwards either
 * way.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

public class TemperatureLimitRule : BaseCreateMigrationRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return FactLocator.Exists<AllDevicesMigratedFact>(this);
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        CheckAllSolutionGraphs();

        FactLocator.Insert(new RulePassedFact<TemperatureLimitRule>(), this);
    }

    private void CheckAllSolutionGraphs()
    {
        var migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
        var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
        if (migratedSolutionGraphFact is not null && optionGroupsFact is not null)
        {
            foreach (var migrationCandidate in migratedSolutionGraphFact.MigrationCandidates)
            {
                CheckTemperatureLimits(migrationCandidate.SolutionGraph, optionGroupsFact.OptionGroups);
            }
        }

        MigrationInfoManager.CurrentMigrationTarget = null;
    }

    /// <summary>
    /// The limits are read from the same option groups for each candidate, so every device is
    /// checked against the same limits.
    /// </summary>
    private void CheckTemperatureLimits(ISolutionGraph solutionGraph, IEnumerable<OptionGroup> optionGroups)
    {
        var tempMin = ModelQueryHelper.GetIdentifiable(optionGroups, Ids.MigrationOption_TemperatureMin) as IntegerOption;
        var tempMax = ModelQueryHelper.GetIdentifiable(optionGroups, Ids.MigrationOption_TemperatureMax) as IntegerOption;
        // A value of zero or below counts as unset. Example: min 0 and max 60 runs the check,
        // while min 0 and max 0 only logs.
        if (tempMin is { Value: > 0 } || tempMax is { Value: > 0 })
        {
            var migratedDevice = solutionGraph.GetIdentifiables<Device>().FirstOrDefault();
            var modules = migratedDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false);

            // Each module's Mlfb is checked against the device via CheckArticleTemperature; a
            // device with no modules passes, since All is true for an empty sequence.
            if (modules.All(module => module.Mlfb.CheckArticleTemperature(migratedDevice, ProductService)))
            {
                GLog.Info(new object(), "All temperature limits satisfied.");
            }
            else
            {
                // The target is set only for a failing device and is cleared by
                // CheckAllSolutionGraphs after the loop.
                MigrationInfoManager.CurrentMigrationTarget = migratedDevice;
                MigrationInfoManager.AddError(migratedDevice, "Migration.TemperatureRangeExceeded");
            }
        }
        else
        {
            GLog.Info(new object(), "No temperature limit specified for migrated device");
        }
    }
}
