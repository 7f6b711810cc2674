/*
 * Sets the inside-panel temperature of selected main switches in projects saved before version
 * 2023.11, handling IEC and UL separately. For each main switch device, the pass takes its group,
 * skips groups stamped with the current plugin version name, and finds the parent infeed through
 * the IEC or UL infeed helper. When an infeed exists, it migrates the infeed's main switch and
 * records a writer for the group. A temperature is filled in only while it is still zero and the
 * value derived for the infeed is at most 40; the main switch is then saved through its
 * repository.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp6_3_Upd1Migrator : IProjectMigrator
    {
        /// <summary>
        /// Parsed as 2023.11, so a source version of 2023.10 needs migration and 2023.11 does not.
        /// </summary>
        public Version TstVersionAtFp6_3_Upd1 { get; } = new Version("2023.11");

        /// <summary>
        /// Inclusive upper bound for a derived temperature to be written. Higher values leave the
        /// stored temperature at zero.
        /// </summary>
        private const int m_MainSwitchTemperatureMigrationThreshold = 40;

        private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;

        private readonly IMainSwitchUlRepository m_MainSwitchUlRepository;

        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;

        private readonly IInfeedIecHelper m_InfeedIecHelper;

        private readonly IInfeedUlHelper m_InfeedUlHelper;

        public BeforeFp6_3_Upd1Migrator(IMainSwitchIecRepository mainSwitchIecRepository,
            IMainSwitchUlRepository mainSwitchUlRepository,
            ICpdMainCircuitEnvironments mainCircuitEnvironments,
            IInfeedIecHelper infeedIecHelper,
            IInfeedUlHelper infeedUlHelper)
        {
            m_MainSwitchIecRepository = mainSwitchIecRepository;
            m_MainSwitchUlRepository = mainSwitchUlRepository;
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_InfeedIecHelper = infeedIecHelper;
            m_InfeedUlHelper = infeedUlHelper;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            bool needsMigration = false;

            if (sourceVersion < TstVersionAtFp6_3_Upd1)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult
            {
                NeedsMigration = needsMigration
            };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

            // IEC switches are handled before UL ones. Both passes follow the same steps against
            // their own repository and infeed helper.
            MigrateIecMainSwitches(graph, objectsToUpdateVersionInfo);
            MigrateUlMainSwitches(graph, objectsToUpdateVersionInfo);
        }

        private void MigrateIecMainSwitches(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            var allMainSwitchDevices = m_MainSwitchIecRepository.GetAllMainSwitchDevices(graph);
            foreach (var mainSwitchDevice in allMainSwitchDevices)
            {
                var mainSwitchGroup = mainSwitchDevice.GetGroup();

                // main switches already saved with this plugin version need no migration
                if (mainSwitchGroup.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
                    continue;

                var infeed = m_InfeedIecHelper.GetInfeedParent(mainSwitchGroup);
                // Main switches with no infeed parent are skipped and not recorded.
                if (infeed != null)
                {
                    MigrateIecMainSwitch(graph, mainSwitchGroup, infeed);
                    // The group is recorded whenever an infeed exists, even if
                    // MigrateIecMainSwitch returned early or wrote nothing.
                    objectsToUpdateVersionInfo.Add(graph.GetWriter(mainSwitchGroup));
                }
            }
        }

        private void MigrateUlMainSwitches(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            var allMainSwitchDevices = m_MainSwitchUlRepository.GetAllMainSwitchDevices(graph);
            foreach (var mainSwitchDevice in allMainSwitchDevices)
            {
                var mainSwitchGroup = mainSwitchDevice.GetGroup();

                // main switches already saved with this plugin version need no migration
                if (mainSwitchGroup.GetProperty(Constants.CpdPluginVersionNameKey) == CpdPluginBase.VersionName)
                    continue;

                var infeed = m_InfeedUlHelper.GetInfeedParent(mainSwitchGroup);
                if (infeed != null)
                {
                    MigrateUlMainSwitch(graph, mainSwitchGroup, infeed);
                    objectsToUpdateVersionInfo.Add(graph.GetWriter(mainSwitchGroup));
                }
            }
        }

        private void MigrateIecMainSwitch(IGraph graph, IReadOnlyGroup mainSwitchGroup, InfeedIecModel infeed)
        {
            var mainSwitch = infeed.MainSwitch;
            // if selected main switch device properties doesn't exist then either it's a DALRILIN-only device (no need to migrate) or no main switch is selected (nothing to migrate)
            if (mainSwitch.SelectedMainSwitchDeviceProperties == null || mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel != 0)
                return;

            var temperatureToSet = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_MainCircuitEnvironments.Iec, infeed);

            // Example: a derived 35 is written and saved, while a derived 45 exceeds the
            // threshold, so the switch keeps 0 and is not saved.
            if (temperatureToSet <= m_MainSwitchTemperatureMigrationThreshold)
            {
                // The change is made on the infeed's main switch model and persists only through
                // SaveMainSwitch on the next line.
                mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel = temperatureToSet;
                m_MainSwitchIecRepository.SaveMainSwitch(mainSwitch, mainSwitchGroup, graph);
            }
        }

        private void MigrateUlMainSwitch(IGraph graph, IReadOnlyGroup mainSwitchGroup, InfeedUlModel infeed)
        {
            var mainSwitch = infeed.MainSwitch;
            // if selected main switch device properties doesn't exist then either it's a DALRILIN-only device (no need to migrate) or no main switch is selected (nothing to migrate)
            if (mainSwitch.SelectedMainSwitchDeviceProperties == null || mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel != 0)
                return;

            // Follows the same rule as the IEC case, using the UL circuit environment and
            // repository. For example, a derived 40 is written because the threshold is inclusive,
            // while 41 is not.
            var temperatureToSet = MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_MainCircuitEnvironments.Ul, infeed);

            if (temperatureToSet <= m_MainSwitchTemperatureMigrationThreshold)
            {
                mainSwitch.SelectedMainSwitchDeviceProperties.TemperatureInsidePanel = temperatureToSet;
                m_MainSwitchUlRepository.SaveMainSwitch(mainSwitch, mainSwitchGroup, graph);
            }
        }
    }
}
