/*
 * Upgrades IEC projects saved before version 2025.08 in two steps: main switches first, then
 * hybrid-starter feeders. A main switch is considered only if its group is not yet stamped with
 * the current plugin version and it has an infeed parent. For such a switch, the fuse let-through
 * current and energy of the selected device are replaced by values looked up by order number in
 * the table for the infeed's voltage band. For unstamped hybrid feeders, the rated current
 * computed for the feeder is compared with the load's stored current, and a session flag is set
 * where they differ. Every touched group is collected for version stamping.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp6_4_Upd10Migrator : IProjectMigrator
{
    private readonly IFeederIecRepository m_FeederIecRepository;
    /// <summary>
    /// Session storage that receives the per-group flag written for hybrid feeders.
    /// </summary>
    private readonly IPersistentStorage m_SessionStorage;
    private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;
    private readonly IInfeedIecHelper m_InfeedIecHelper;

    /// <summary>
    /// Parsed as major 2025, minor 8 (leading zero dropped), so 2025.7 needs migration while 2025.8
    /// and 2025.10 do not.
    /// </summary>
    public Version TstVersionAtFp6_4Upd10 { get; } = new("2025.08");

    public BeforeFp6_4_Upd10Migrator(
        IFeederIecRepository feederIecRepository,
        IPersistentStorage sessionStorage,
        IMainSwitchIecRepository mainSwitchIecRepository,
        IInfeedIecHelper infeedIecHelper)
    {
        m_FeederIecRepository = feederIecRepository;
        m_SessionStorage = sessionStorage;
        m_MainSwitchIecRepository = mainSwitchIecRepository;
        m_InfeedIecHelper = infeedIecHelper;
    }

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(graph, nameof(graph));

        var needsMigration = false;
        if (sourceVersion < TstVersionAtFp6_4Upd10)
        {
            needsMigration = true;
        }

        return new VersionMigrationNeededResult() { NeedsMigration = needsMigration };
    }

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        ArgumentValidator.AssertNotNull(graph, nameof(graph));
        ArgumentValidator.AssertNotNull(objectsToUpdateVersionInfo, nameof(objectsToUpdateVersionInfo));

        MigrateIecMainSwitches(graph, objectsToUpdateVersionInfo);
        MarkChangedHybridStarterCurrentForCableDimensioning(graph, objectsToUpdateVersionInfo);
    }

    private void MarkChangedHybridStarterCurrentForCableDimensioning(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Keeps hybrid-switched feeders whose load feeder group does not already carry the current
        // plugin version name; ToArray evaluates this filter once before any flag is set.
        var iecFeedersHybridStarter = m_FeederIecRepository.GetFeeders(graph)
            .Where(f => f.SwitchingTechnology == FeederSwitchingTechnology.Hybrid
                        && f.LoadFeederGroup.GetProperty(Constants.VersionPropertyId) != CpdPluginBase.VersionName);

        foreach (var feederIec in iecFeedersHybridStarter.ToArray())
        {
            var loadIec = feederIec.AssociatedLoad;
            // The current computed for the feeder is compared with the load's stored current in
            // amperes; an equal pair leaves the feeder unflagged.
            var calculatedCurrent = GetRatedCurrent.Get(feederIec);
            var currentValue = loadIec.Current.GetDouble(Cyravex.Shared.Units.Unit.Ampere);

            if (calculatedCurrent.IsEqual(currentValue))
            {
                continue;
            }

            // No feeder data is altered here; only this session flag is set to true and the
            // group's writer collected for version stamping.
            m_SessionStorage.SetValue(feederIec.LoadFeederGroup, "CableDimensioningChangeTriggerByMigration", true);
            objectsToUpdateVersionInfo.Add(graph.GetWriter(feederIec.LoadFeederGroup));
        }
    }

    private void MigrateIecMainSwitches(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        foreach (var mainSwitchDevice in m_MainSwitchIecRepository.GetAllMainSwitchDevices(graph))
        {
            var mainSwitchGroup = mainSwitchDevice.GetGroup();
            // Groups already carrying the current plugin version name are skipped.
            if (mainSwitchGroup.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
            {
                continue;
            }

            // Switches without an infeed parent are skipped and not stamped; those with one are
            // stamped even when MigrateIecMainSwitch finds nothing to change.
            var infeed = m_InfeedIecHelper.GetInfeedParent(mainSwitchGroup);
            if (infeed != null)
            {
                MigrateIecMainSwitch(graph, mainSwitchGroup, infeed);
                objectsToUpdateVersionInfo.Add(graph.GetWriter(mainSwitchGroup));
            }
        }
    }

    private void MigrateIecMainSwitch(IGraph graph, IReadOnlyGroup mainSwitchGroup, InfeedIecModel infeed)
    {
        var mainSwitch = infeed.MainSwitch;
        // Only switches that have selected device properties and main switch type None are
        // corrected; all others keep their loaded values.
        if (mainSwitch.SelectedMainSwitchDeviceProperties != null && mainSwitch.SwitchTypeMain == MainSwitchType.None)
        {
            var letThroughCurrent = mainSwitch.SelectedMainSwitchDeviceProperties.LetThroughCurrentWithFuse;
            var letThroughEnergy = mainSwitch.SelectedMainSwitchDeviceProperties.LetThroughEnergyWithFuse;
            // The minimum nominal voltage in whole volts picks the table: up to 240 V uses the 240
            // V values, 241–440 V the 440 V values, and above 440 V the 690 V values. For example,
            // 400 V reads the 440 V table and 480 V the 690 V table.
            var nominalVoltage = infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt);
            // If a lookup below finds no value for the order number, the corrected value stays
            // 0.0 and the stored value is kept.
            var correctedLetThroughCurrentValue = 0.0;
            var correctedLetThroughEnergyValue = 0.0;
            if (nominalVoltage <= 240)
            {
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughCurrentWithFuseAt240V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughCurrentValue);
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughEnergyWithFuseAt240V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughEnergyValue);
            }
            else if (nominalVoltage > 240
                     && nominalVoltage <= 440)
            {
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughCurrentWithFuseAt440V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughCurrentValue);
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughEnergyWithFuseAt440V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughEnergyValue);
            }
            else
            {
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughCurrentWithFuseAt690V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughCurrentValue);
                PmdDataLib.Common.Pmds.Switch3LD.LetThroughEnergyWithFuseAt690V.GetValueFromCpd(mainSwitch.SelectedMainSwitchDeviceProperties.OrderNumber, out correctedLetThroughEnergyValue);
            }

            if (correctedLetThroughCurrentValue.IsEqual(0.0))
            {
                correctedLetThroughCurrentValue = letThroughCurrent;
            }

            if (correctedLetThroughEnergyValue.IsEqual(0.0))
            {
                correctedLetThroughEnergyValue = letThroughEnergy;
            }

            // Stored values are compared with the looked-up ones; when both match, nothing is
            // written or saved.
            var currentValueChange = !letThroughCurrent.IsEqual(correctedLetThroughCurrentValue);
            var energyValueChange = !letThroughEnergy.IsEqual(correctedLetThroughEnergyValue);

            if (currentValueChange || energyValueChange)
            {
                mainSwitch.SelectedMainSwitchDeviceProperties.LetThroughCurrentWithFuse = correctedLetThroughCurrentValue;
                mainSwitch.SelectedMainSwitchDeviceProperties.LetThroughEnergyWithFuse = correctedLetThroughEnergyValue;
                // Saves the updated switch back to its group; the caller stamps the group either
                // way.
                m_MainSwitchIecRepository.SaveMainSwitch(mainSwitch, mainSwitchGroup, graph);
            }
        }
    }
}
