/*
 * Brings IEC projects saved before version 2022.03 up to date. NeedsMigration only compares the
 * source version with that threshold. Migrate first sets a 1000 m maximum installation altitude on
 * every IEC infeed group not yet stamped with the current plugin version, then fills in defaults
 * on IEC feeders and their loads. When an infeed changes, each load feeder whose saved infeed hash
 * matched the old hash formula gets the new hash, so feeders that were in sync stay in sync.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp4_1Migrator : IProjectMigrator
{
    private readonly IInfeedIecHelper m_InfeedHelperIec;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    /// <summary>
    /// Used only as the filter that picks IEC infeed groups out of all graph groups.
    /// </summary>
    private readonly IStandard m_IecStandard = new IEC();
    private readonly ILoadDataProviderIec m_LoadDataProviderIec;

    public BeforeFp4_1Migrator(IInfeedIecHelper infeedHelperIec, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ILoadDataProviderIec loadDataProviderIec)
    {
        m_InfeedHelperIec = infeedHelperIec;
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_LoadDataProviderIec = loadDataProviderIec;
    }

    /// <summary>
    /// Parsed as major 2022, minor 3; any source version below it, for example 2022.2, needs
    /// migration.
    /// </summary>
    public Version TstVersionAtFp4_1 { get; } = new("2022.03");

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);
        UpdateInstallationAltitude(graph, objectsToUpdateVersionInfo);
        UpdateIecFeeders(graph);
    }

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var needsMigrate = false;
        if (sourceVersion < TstVersionAtFp4_1)
        {
            needsMigrate = true;
        }

        return new VersionMigrationNeededResult
               {
                   NeedsMigration = needsMigrate
               };
    }

    private void UpdateInstallationAltitude(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Groups already stamped with the current plugin version are skipped, so rerunning the
        // migration does not touch them.
        var iecInfeedGroupsToSetInstallationAltitude = graph
                                                       .GetGroups()
                                                       .ToList()
                                                       .Where(m_IecStandard.IsInfeedGroup)
                                                       .Where(infeedGroup => infeedGroup.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName)
                                                       .ToList();

        foreach (IGroup infeedGroup in iecInfeedGroupsToSetInstallationAltitude)
        {
            var infeedIecModel = m_InfeedHelperIec.GetInfeedFromInfeedGroup(infeedGroup);
            var iecInfeedConfig = infeedIecModel.InfeedSettings as InfeedIecSettings;
            // The old hash must be taken before the altitude is changed and the settings are
            // saved, because it has to match what the older version stored on the feeders.
            var oldInfeedHash = CalculateOldInfeedIecHash(iecInfeedConfig);
            iecInfeedConfig.MaximumInstallationAltitude = ValueWithUnit.Create(1000, Unit.Meter);
            m_InfeedHelperIec.GetSaveInfeedSettingsCommand(infeedIecModel).Execute(graph);
            var hash = HashCalculatorForDeviceSelection.Calculate(iecInfeedConfig);

            foreach (var loadFeederIecModel in infeedIecModel.LoadFeeders)
            {
                var feeder = loadFeederIecModel.Feeder;
                // Only feeders whose stored infeed hash equals the old-format hash are rewritten;
                // a feeder that was already out of date keeps its stale hash.
                if (feeder is not null && FeederStatusHelpers.AreCurrentAndSavedHashEqual(oldInfeedHash, feeder.GetProperty(Constants.InfeedConfigHashKey)))
                {
                    feeder.SetProperty(Constants.InfeedConfigHashKey, hash.ToString(CultureInfo.InvariantCulture), graph);
                    objectsToUpdateVersionInfo.Add(graph.GetWriter(feeder.ControlDevicesGroup));
                }
            }

            // The infeed group is queued for a version stamp even when none of its feeders needed
            // a new hash.
            objectsToUpdateVersionInfo.Add(infeedGroup);
        }
    }

    private void UpdateIecFeeders(IGraph graph)
    {
        // Feeders already stamped with the current plugin version are left as they are.
        var feedersToUpdate = m_MainCircuitEnvironmentIec
                              .GetFeeders(graph)
                              .Where(feeder => feeder.GetProperty(Constants.CpdPluginVersionNameKey) != CpdPluginBase.VersionName);

        foreach (var feeder in feedersToUpdate)
        {
            // A feeder with no switching technology gets ClassicControls and is saved through its
            // own save command.
            if (feeder.SwitchingTechnology == FeederSwitchingTechnology.None)
            {
                feeder.SwitchingTechnology = FeederSwitchingTechnology.ClassicControls;
                m_MainCircuitEnvironmentIec.GetSaveFeederCommand(feeder).Execute(graph);
            }

            // Only IEC electrical loads whose operating mode is None are changed, to Periodic, and
            // they are written back through the load data provider.
            if (feeder.AssociatedLoad is ElectricalLoadIecModel { OperatingMode: MotorOperatingMode.None } loadModel)
            {
                loadModel.OperatingMode = MotorOperatingMode.Periodic;
                var device = graph.GetDevice(loadModel.DeviceId);
                m_LoadDataProviderIec.SaveElectricalLoad(device, loadModel);
            }
        }
    }

    /// <summary>
    /// Rebuilds the infeed hash from short-circuit current, electrical net and standard.
    /// Multiplication binds tighter than XOR, so the result is ((((157609 ^ IkMax) * 397) ^ net) *
    /// 397) ^ standard. A null infeed gives 0.
    /// </summary>
    private static int CalculateOldInfeedIecHash(IInfeedIec infeed)
    {
        if (infeed is null)
        {
            return 0;
        }

        return (((397 * 397) ^ HashCalculatorForDeviceSelection.Calculate(((ICpdInfeed)infeed).IkMax)) * 397 ^
                HashCalculatorForDeviceSelection.Calculate(infeed.ElectricalNet)) * 397 ^ ((ICpdInfeed)infeed).Standard.ToInt();
    }
}
