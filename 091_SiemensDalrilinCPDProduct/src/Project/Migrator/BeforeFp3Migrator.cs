/*
 * Migrates projects older than TstVersionAtFp3 in two passes over the same group list. IEC infeed
 * groups without a main switch device get one from the main switch repository. UL infeed groups
 * get both the inside- and outside-cabinet electrical standards set to UL508, saved through the
 * infeed helper's command. Only groups whose stored plugin version is missing, unparseable or
 * below TstVersionAtFp3 are selected. The session flag records whether either pass selected any
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.PmdDataLib;

// ReSharper disable IdentifierTypo

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp3Migrator : IProjectMigrator
    {
        private readonly IPersistentStorage m_SessionStorage;
        private readonly IInfeedUlHelper m_InfeedUlHelper;
        private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;
        /// <summary>
        /// The IsInfeedGroup predicates of these two standards sort infeed groups into the UL pass
        /// and the IEC pass.
        /// </summary>
        private readonly IStandard m_UlStandard = new UL();
        private readonly IStandard m_IecStandard = new IEC();

        public System.Version TstVersionAtFp3 { get; } = new System.Version("2021.06");

        public BeforeFp3Migrator(ICpdServiceContainer services, IInfeedUlHelper infeedUlHelper, IMainSwitchIecRepository mainSwitchIecRepository)
        {
            ArgumentValidator.AssertNotNull(() => services);
            m_SessionStorage = services.Backend.SessionStorage;
            m_InfeedUlHelper = infeedUlHelper;
            m_MainSwitchIecRepository = mainSwitchIecRepository;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, System.Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;

            // No message is produced here, so every project below the threshold is migrated
            // without confirmation.
            if (sourceVersion < TstVersionAtFp3)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult { NeedsMigration = needsMigration };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // Materialized once so both passes filter the same snapshot.
            var groups = graph.GetGroups().ToList();
            bool upgradeDone = UpgradeIec(graph, groups);
            // The non-short-circuit |= still runs the UL pass when the IEC pass already returned
            // true.
            upgradeDone |= UpgradeUl(graph, groups, objectsToUpdateVersionInfo);

            m_SessionStorage.SetValue(Constants.CpdMigration, upgradeDone);
        }

        private bool UpgradeUl(IGraph graph, IEnumerable<IGroup> groups, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            var infeedUlGroups = groups
                                .Where(m_UlStandard.IsInfeedGroup)
                                .Where(ObjectNeedsMigraion)
                                .ToList();

            foreach (var group in infeedUlGroups)
            {
                UpgradeInfeedUl(group, graph);
                // Each selected UL group is added whether or not UpgradeInfeedUl changed it.
                objectsToUpdateVersionInfo.Add(group);
            }

            // True when any group was selected, not only when one was changed.
            return infeedUlGroups.Any();
        }

        private void UpgradeInfeedUl(IReadOnlyGroup infeedGroup, IGraph graph)
        {
            var infeedModel = m_InfeedUlHelper.GetInfeedFromInfeedGroup(infeedGroup);
            // A null model, null settings, or a net that is not a UL net model leaves the group
            // unchanged.
            if (infeedModel?.InfeedSettings?.ElectricalNet is not UlElectricalNetPropertiesModel electricalNet)
            {
                return;
            }

            electricalNet.ElectricalStandardInsideCabinet = Standard.UL508;
            electricalNet.ElectricalStandardOutsideCabinet = Standard.UL508;
            // The change is persisted by executing the helper's save command against the graph.
            m_InfeedUlHelper.GetSaveInfeedSettingsCommand(infeedModel).Execute(graph);
        }

        private bool UpgradeIec(IGraph graph, IEnumerable<IGroup> groups)
        {
            var infeedIecGroups = groups
                                .Where(m_IecStandard.IsInfeedGroup)
                                .Where(ObjectNeedsMigraion)
                                .ToList();

            foreach (var group in infeedIecGroups)
            {
                CreateIecMainSwitchDevice(group, graph);
            }

            // True when any IEC infeed group was selected, even if each already had a main switch.
            return infeedIecGroups.Any();
        }

        private void CreateIecMainSwitchDevice(IGroup iecInfeedGroup, IGraph graph)
        {
            // A group that already holds a main switch device is left as is, so no second one is
            // created.
            bool isMainSwitchDevicePresent = iecInfeedGroup.GetDevices().Any(MainSwitchDeviceType.IsMainSwitchDevice);

            if (isMainSwitchDevicePresent)
            {
                return;
            }

            m_MainSwitchIecRepository.CreateMainSwitch(iecInfeedGroup, graph);
        }

        private bool ObjectNeedsMigraion(IReadOnlyPropertyContainer propertyContainer)
        {
            System.Version.TryParse(propertyContainer.GetProperty(Constants.CpdPluginVersionNameKey), out var created);
            // Compares the group's stored plugin version with the same value used for the project
            // version. A missing or unparseable version gives null and counts as needing
            // migration.
            return created == default || created < TstVersionAtFp3;
        }
    }
}
