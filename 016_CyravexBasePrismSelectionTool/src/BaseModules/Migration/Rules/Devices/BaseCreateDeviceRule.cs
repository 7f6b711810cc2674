/*
 * Creates a new solution graph for one source device and one chosen migration target. It builds a
 * solution with a project and collects the source-to-target mappings. It applies the user's
 * alternative choices to those mappings, then rewrites them through any selected upgrades. Finally
 * it hands the graph, the project and the mappings to the subclass's MigrateSpecificDevice. Option
 * groups come from the fact locator: UpgradeMappings calls First on the OptionGroupsFact results
 * and so throws when there is none, while HandleMigrationAlternatives just skips.
 * GetSafeMigratedDeviceName supplies the device name, preferring a non-empty user-entered text
 * option over a generated default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
public abstract class BaseCreateDeviceRule : BaseCreateMigrationRule
{
    /// <summary>
    /// Called by MigrateDeviceAsNewSolutionGraph with the freshly created graph, its project and
    /// the already upgraded mappings; targetDeviceType is the family derived from the selected
    /// target id.
    /// </summary>
    protected abstract void MigrateSpecificDevice(Device sourceDevice, string migratedDeviceName, string targetDeviceType, ISolutionGraph migratedSolutionGraph, Project destinationProject,
        Dictionary<string, MigrationTargetInfo> migrationMappings);

    /// <summary>
    /// Each call yields an independent graph, so callers can create one candidate per selected
    /// target without the candidates sharing state.
    /// </summary>
    protected ISolutionGraph MigrateDeviceAsNewSolutionGraph(Device sourceDevice, Ids selectedMigrationTarget, string migratedDeviceName)
    {
        ISolutionGraph migratedSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("MIGRATED_SOLUTION", migratedDeviceName);

        // The factory call above creates the solution together with one project, so the first
        // project of the solution is the migration destination.
        Project destinationProject = migratedSolutionGraph.GetProjects(migratedSolutionGraph.GetSolution()).FirstOrDefault();

        Dictionary<string, MigrationTargetInfo> migrationMappings = MigrationMapper.GetMappings(ProductService, sourceDevice, selectedMigrationTarget, SourceSolutionGraph);
        // Alternatives are handled before upgrading, because UpgradeMappings reads each mapping's
        // MigrationTargetMlfbs and replaces all alternatives with a single new one.
        HandleMigrationAlternatives(migrationMappings);

        Dictionary<string, MigrationTargetInfo> upgradedMappings = UpgradeMappings(migrationMappings);

        string targetDeviceType = MigrationMappingHelper.GetTargetDeviceFamilyFromId(selectedMigrationTarget);

        MigrateSpecificDevice(sourceDevice, migratedDeviceName, targetDeviceType, migratedSolutionGraph, destinationProject, upgradedMappings);
        return migratedSolutionGraph;
    }

    /// <summary>
    /// Without an upgrades group the same dictionary instance is returned unchanged. Otherwise a
    /// new dictionary keyed by SourceMlfb is built, in which every entry has exactly one
    /// alternative at index 0, selected and marked available. Example: with upgrades {A→B} and
    /// target list [A, C], the result alternative holds [B, C].
    /// </summary>
    private Dictionary<string, MigrationTargetInfo> UpgradeMappings(Dictionary<string, MigrationTargetInfo> mappings)
    {
        OptionGroup? upgradesGroup = FactLocator.Resolve<OptionGroupsFact>(this)
                                              .First()
                                              .OptionGroups
                                              .FirstOrDefault(grp => grp.Id == Ids.MigrationUpgrades_Group);
        if (upgradesGroup == null)
        {
            return mappings;
        }

        // ToDictionary throws if two selected upgrades share the same Source.
        Dictionary<string, MigrationUpgrade> upgrades = GetUpgrades(upgradesGroup)
            .ToDictionary(u => u.Source);
        Dictionary<string, MigrationTargetInfo> upgradedMappings = new Dictionary<string, MigrationTargetInfo>();
        foreach (MigrationTargetInfo migrationTargetInfo in mappings.Values)
        {
            IEnumerable<string> upgradedMlfbs = GetUpgradedMlfbs(upgrades, migrationTargetInfo.MigrationTargetMlfbs.Mlfbs);
            MigrationAlternative upgradedAlternative = new MigrationAlternative(upgradedMlfbs);
            MigrationTargetInfo upgradedMigrationTargetInfo = new()
            {
                MigrationInformation = migrationTargetInfo.MigrationInformation,
                MigrationInformationType = migrationTargetInfo.MigrationInformationType,
                SourceMlfb = migrationTargetInfo.SourceMlfb,
                MigrationAlternatives = new Dictionary<int, MigrationAlternative>
                {
                    { 0, upgradedAlternative }
                },
                MigrationTargetAvailable = true
            };
            upgradedMigrationTargetInfo.SelectAlternative(0);
            // Add throws if two mappings carry the same SourceMlfb.
            upgradedMappings.Add(migrationTargetInfo.SourceMlfb, upgradedMigrationTargetInfo);
        }

        return upgradedMappings;
    }

    private static IEnumerable<string> GetUpgradedMlfbs(IReadOnlyDictionary<string, MigrationUpgrade> upgrades, IEnumerable<string> mlfbs)
    {
        return mlfbs.SelectMany(m => GetUpgradedMlfb(upgrades, m));
    }

    /// <summary>
    /// The mapping is one-to-one, so the upgraded list keeps the length and order of the original
    /// list.
    /// </summary>
    private static IEnumerable<string> GetUpgradedMlfb(IReadOnlyDictionary<string, MigrationUpgrade> upgrades, string m)
    {
        if (!upgrades.ContainsKey(m))
        {
            return m.Yield();
        }
        return upgrades[m].Target.Yield();
    }

    /// <summary>
    /// Only single-selection list options count; each one contributes the MigrationUpgrade objects
    /// found among its selected option's InvolvedObjects.
    /// </summary>
    private static IEnumerable<MigrationUpgrade> GetUpgrades(OptionGroup upgradesGroup)
    {
        return upgradesGroup.Identifiables.OfType<SingleSelectionListOption>()
            .SelectMany(listOption => listOption.SelectedOption!.InvolvedObjects.OfType<MigrationUpgrade>());
    }

    private void HandleMigrationAlternatives(Dictionary<string, MigrationTargetInfo> migrationMappings)
    {
        OptionGroupsFact? optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
        if (null == optionGroupsFact)
        {
            return;
        }

        MigrationMappingHelper.HandleMigrationAlternatives(migrationMappings, optionGroupsFact);
    }

    protected string GetSafeMigratedDeviceName(OptionGroupsFact optionGroupsFact, Device device)
    {
        // A global culture is required for the default name, so it is checked before any option is
        // read.
        CultureInfo cultureInfo = FactLocator.ResolveGlobal<CultureInfo>();
        if (null == cultureInfo)
        {
            throw new Exception("culture info is null");
        }

        // A missing option and an empty value both fall back to the generated default name.
        if (ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.MigrationOption_MigratedDeviceName) is not TextOption migratedDeviceNameOption)
        {
            return DeviceMigrationHelper.GetDefaultMigratedDeviceName(device, cultureInfo, ProductService);
        }

        if (string.IsNullOrEmpty(migratedDeviceNameOption.Value))
        {
            return DeviceMigrationHelper.GetDefaultMigratedDeviceName(device, cultureInfo, ProductService);
        }

        return migratedDeviceNameOption.Value;
    }
}
