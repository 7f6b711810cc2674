/*
 * Forces overload class 10 on IEC feeders saved before version 2024.10 that do not allow a
 * different overload class but hold another one. Before the change it computes the configuration
 * hash and reads the stored one. If the two match ignoring case, it stores the hash of the updated
 * feeder. Each changed feeder is saved and its control devices group collected for version
 * stamping.
 */
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp6_4_Upd5Migrator : IProjectMigrator
{
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

    /// <summary>
    /// Parsed as major 2024, minor 10; 2024.9 needs migration, 2024.10 does not.
    /// </summary>
    public Version TstVersionAtFp6_4Upd5 { get; } = new("2024.10");

    public BeforeFp6_4_Upd5Migrator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
    {
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
    }

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var needsMigration = false;
        if (sourceVersion < TstVersionAtFp6_4Upd5)
        {
            needsMigration = true;
        }

        return new VersionMigrationNeededResult() { NeedsMigration = needsMigration };
    }

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);
        MigrateUserDefinedLoadsWithWrongOverloadClass(graph, objectsToUpdateVersionInfo);
    }

    private void MigrateUserDefinedLoadsWithWrongOverloadClass(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        var feedersIec = m_MainCircuitEnvironmentIec.GetFeeders(graph);
        foreach (var feederIec in feedersIec)
        {
            // Feeders that allow other classes, or that already use class 10, are left untouched.
            if (!feederIec.DoesAllowDifferentOverloadClass() && feederIec.OverloadClass != CpdOverloadClass.Class10)
            {
                // Taken before the class is changed below, so it reflects the feeder's old class.
                var overloadClass10Hash = HashCalculatorForDeviceSelection.Calculate(feederIec);
                var saveHashStoredInProject = feederIec.GetProperty(Constants.FeederConfigHashKey);

                feederIec.OverloadClass = CpdOverloadClass.Class10;
                objectsToUpdateVersionInfo.Add(graph.GetWriter(feederIec.ControlDevicesGroup));

                // Compared as invariant strings ignoring case; a stored hash that differs is left
                // as it was.
                if (String.Equals(overloadClass10Hash.ToInvariantString(), saveHashStoredInProject, StringComparison.OrdinalIgnoreCase))
                {
                    var reCalculatedHash = HashCalculatorForDeviceSelection.Calculate(feederIec);
                    feederIec.SetProperty(Constants.FeederConfigHashKey, reCalculatedHash.ToInvariantString(), graph);
                }

                // Persisted last, after the class change and any hash update.
                m_MainCircuitEnvironmentIec.SaveFeeder(feederIec, graph);
            }
        }
    }
}
