/*
 * Flags migrated ET200 devices that end up with nothing plugged into their racks. When runs only
 * after all devices are migrated and WithoutCPURule has passed, and it queues one (device, graph,
 * source) tuple for each migration candidate whose first device has one of four ET200 type ids.
 * Then unpacks those tuples and throws on any null element. For each device it adds the warning
 * Migration.MigratedDeviceHasNoModules when no article sits in any rack, with
 * MigrationInfoManager.CurrentMigrationTarget set to that device during the check. Whichever
 * method finishes the rule inserts the rule's RulePassedFact.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

[DebuggerDisplay("Postprocessing Rule with no Modules")]
public class HasNoModulesRule : BaseCreateMigrationRule
{
    public HasNoModulesRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// Sets the device as the current migration target only around the module check and clears it
    /// to null afterwards.
    /// </summary>
    private void CheckMigratedDeviceGraph(ISolutionGraph migratedDeviceGraph, Device migratedDevice)
    {
        if (migratedDevice is null)
        {
            throw new MigrationException("No migrated device?");
        }

        MigrationInfoManager.CurrentMigrationTarget = migratedDevice;

        if (HasNoModules(migratedDeviceGraph, migratedDevice))
        {
            MigrationInfoManager.AddWarning(migratedDevice, "Migration.MigratedDeviceHasNoModules");
        }

        MigrationInfoManager.CurrentMigrationTarget = null;
    }

    /// <summary>
    /// True when GetArticlesAllPluggedInRacks yields no Article at all; for example, a device whose
    /// racks have only empty slots gives an empty sequence, so the result is true and a warning
    /// follows.
    /// </summary>
    private static bool HasNoModules(ISolutionGraph migratedDeviceGraph, Device migratedDevice)
    {
        return !migratedDevice
            .GetArticlesAllPluggedInRacks<Article>(migratedDeviceGraph)
            .Any();
    }

    /// <summary>
    /// Exact, case-sensitive comparison against four type ids; any other type id, such as S7_1500,
    /// makes When skip the device.
    /// </summary>
    private static bool IsMatchingEt200Device(Device migratedDevice)
    {
        return migratedDevice.DeviceTypeId == "ET200_MP"
               || migratedDevice.DeviceTypeId == "ET200_SP"
               || migratedDevice.DeviceTypeId == "ET200_AL"
               || migratedDevice.DeviceTypeId == "ET200_ECOPN";
    }

    public override void Then()
    {
        base.Then();
        // Reads back the tuples that When wrapped in RuleConstraint objects; the source element is
        // checked for null but is not passed on to the module check.
        foreach ((Device? device, ISolutionGraph? graph, Identifiable? source) in GetWhenResultObjects<Tuple<Device, ISolutionGraph, Identifiable>>())
        {
            if (device is null)
            {
                throw new Exception("device is not set.");
            }

            if (graph is null)
            {
                throw new Exception("graph from device is not set.");
            }

            if (source is null)
            {
                throw new Exception("source of migration is not set.");
            }

            CheckMigratedDeviceGraph(graph, device);
        }

        // Clears the target once more after the loop.
        MigrationInfoManager.CurrentMigrationTarget = null;

        // The passed fact is inserted after every queued device has been checked.
        FactLocator.Insert(new RulePassedFact<HasNoModulesRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Alle Geraete migriert
        if (!FactLocator.Exists<AllDevicesMigratedFact>(this))
        {
            return false;
        }

        // Eingabeprüfung ergab keine Probleme
        if (!FactLocator.Exists<RulePassedFact<WithoutCPURule>>(this))
        {
            return false;
        }

        // Flattens the candidates of every resolved MigratedSolutionGraphFact into one sequence.
        IEnumerable<MigrationCandidate> devices = FactLocator
            .Resolve<MigratedSolutionGraphFact>(this)
            .SelectMany(item => item.MigrationCandidates);

        foreach (MigrationCandidate? migratedAndGraph in devices)
        {
            // Only the first Device in each candidate's graph is considered.
            Device? migratedDevice = migratedAndGraph
                .SolutionGraph
                .GetIdentifiables<Device>()
                .FirstOrDefault();

            if (migratedDevice is null)
            {
                // A candidate graph without a device aborts the rule instead of being skipped.
                throw new MigrationException("No migrated device.");
            }

            if (!IsMatchingEt200Device(migratedDevice))
            {
                continue;
            }

            var constraint = new RuleConstraint(new Tuple<Device, ISolutionGraph, Identifiable>(migratedDevice, migratedAndGraph.SolutionGraph, migratedAndGraph.Source), this);
            WhenResults.Add(constraint);
        }

        // When no device matched, When returns false and Then never runs, so the passed fact that
        // Then would insert is inserted here instead.
        if (!WhenResults
                .Any())
        {
            FactLocator.Insert(new RulePassedFact<HasNoModulesRule>(), this);
        }

        return WhenResults.Any();
    }
}
