/*
 * Upgrades IEC projects saved before version 2023.12 in two passes over one feeder list taken from
 * the main circuit environment. The first pass clears overload protection, or switches fused
 * protection to fuseless, where the feeder's load type is missing from the matching supported
 * list. The second pass refreshes voltage and frequency on Sinamics-controlled motor loads whose
 * line-side connection leads to a frequency converter. Both passes compare the stored hash with
 * one computed before the change, and on a match store a fresh hash for the migrated data.
 */
using System.Globalization;

using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.CPD.LineSideDevices;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp6_4Migrator: IProjectMigrator
{
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly ILoadDataProviderIec m_LoadDataProviderIec;

    /// <summary>
    /// Parsed as major 2023, minor 12, so any source below it needs migration, e.g. 2023.9 (minor 9
    /// &lt; 12), but 2023.12 does not.
    /// </summary>
    public Version TstVersionAtFp6_4 { get; } = new("2023.12");

    public BeforeFp6_4Migrator(
        ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
        ILoadDataProviderIec loadDataProviderIec)
    {
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_LoadDataProviderIec = loadDataProviderIec;
    }

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var needsMigration = false;
        if (sourceVersion < TstVersionAtFp6_4)
        {
            needsMigration = true;
        }

        return new VersionMigrationNeededResult() { NeedsMigration = needsMigration };
    }

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Fetched once and shared by both passes, so the Sinamics pass sees feeders as the
        // protection pass left them.
        var feeders = m_MainCircuitEnvironmentIec.GetFeeders(graph);
        MigrateOverloadProtectionAndProtectionTypeAdjustment(feeders, graph, objectsToUpdateVersionInfo);
        MigrateSinamicsLoad(feeders, graph, objectsToUpdateVersionInfo);
    }

    private void MigrateOverloadProtectionAndProtectionTypeAdjustment(IEnumerable<IFeederIec> feeders, IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        foreach (var feederIec in feeders)
        {
            var loadIec = feederIec.AssociatedLoad;
            // True when the load type is absent from the types supporting external overload
            // protection yet the feeder still has some overload protection set.
            var isOverloadProtectionExternal = !FeederIecHelpers.GetLoadTypesSupportingExternalOverloadProtection().Contains(loadIec.LoadType) &&
                                               feederIec.OverloadProtection != CpdOverloadProtection.NoOverLoadProtection;
            // True when the load type is not fuse-supported but the feeder is marked Fused.
            var isFuseUsed = !FeederIecHelpers.GetFuseSupportedLoadTypes().Contains(loadIec.LoadType)
                             && feederIec.ProtectionType == ProtectionType.Fused;

            // Feeders needing neither correction are left untouched and not reported for version
            // stamping.
            if (!isOverloadProtectionExternal && !isFuseUsed)
            {
                continue;
            }

            // Hash of the configuration before either change below, checked against the hash
            // stored on the control devices group.
            var hashWithModification = HashCalculatorForDeviceSelection.Calculate(feederIec).ToString(CultureInfo.InvariantCulture);
            var saveHashStoredInProject = feederIec.ControlDevicesGroup.GetProperty(Constants.FeederConfigHashKey);

            if (isOverloadProtectionExternal)
            {
                feederIec.OverloadProtection = CpdOverloadProtection.NoOverLoadProtection;
            }

            if (isFuseUsed)
            {
                feederIec.ProtectionType = ProtectionType.Fuseless;
            }

            var writer = graph.GetWriter(feederIec.ControlDevicesGroup);

            // A stored hash equal to the pre-change hash is replaced by the hash of the migrated
            // configuration; a stored hash that differs is left as it was.
            if (saveHashStoredInProject == hashWithModification)
            {
                var hashOriginal = HashCalculatorForDeviceSelection.Calculate(feederIec).ToString(CultureInfo.InvariantCulture);
                writer.SetProperty(Constants.FeederConfigHashKey, hashOriginal);
            }

            m_MainCircuitEnvironmentIec.SaveFeeder(feederIec, graph);
            objectsToUpdateVersionInfo.Add(writer);
        }
    }

    private void MigrateSinamicsLoad(IEnumerable<IFeederIec> feeders, IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Only Sinamics-controlled motor loads are considered; loads without Sinamics data,
        // without a line-side connection or whose target is not a frequency converter are skipped.
        foreach (var feederIec in feeders.Where(f => f.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled))
        {
            var load = feederIec.AssociatedLoad;
            if (load.SinamicsLoad == null)
            {
                continue;
            }

            var connection = GetConnection(load.Device);

            if (connection == null)
            {
                continue;
            }

            var reader = connection.Target as IReadOnlyDevice;
            if (reader == null || !DeviceExtensions.IsThisDeviceType(DeviceType.FrequencyConverter, reader))
            {
                continue;
            }

            // Load hash taken with the false flag before voltage and frequency change, and checked
            // against the load hash key on the control devices group.
            var hashWithModification = HashCalculatorForDeviceSelection.Calculate(load, false).ToString(CultureInfo.InvariantCulture);
            var saveHashStoredInProject = feederIec.ControlDevicesGroup.GetProperty(Constants.LoadConfigHashKey);

            // Uses the minimum of the nominal voltage range in whole volts, e.g. a 380–415 V range
            // gives 380, from which GetEffectiveVoltage derives the value for the load's Pole.
            var netVoltage = new IecNetVoltage(load.ElectricalNet.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt));
            load.SinamicsLoad.Voltage = netVoltage.GetEffectiveVoltage(load.Pole);
            load.SinamicsLoad.Frequency = load.ElectricalNet.Frequency.GetInt(Cyravex.Shared.Units.Unit.Hertz);

            if (saveHashStoredInProject == hashWithModification)
            {
                var hashOriginal = HashCalculatorForDeviceSelection.Calculate(load, false).ToString(CultureInfo.InvariantCulture);
                graph.GetWriter(feederIec.ControlDevicesGroup).SetProperty(Constants.LoadConfigHashKey, hashOriginal);
            }

            // The load is saved through its device's writer, and that device, not the control
            // devices group, is reported for version stamping.
            m_LoadDataProviderIec.SaveElectricalLoad(graph.GetWriter(load.Device), load);
            objectsToUpdateVersionInfo.Add(graph.GetWriter(load.Device));
        }
    }

    private static ILogicalConnection? GetConnection(IReadOnlyDevice device)
    {
        // Keeps one connection per target id under the line-side connection id and returns the
        // first, or null when the device has none.
        return device.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).DistinctBy(c => c.Target.Id).FirstOrDefault();
    }
}
