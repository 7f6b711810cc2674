/*
 * Migrates projects saved before TstVersionAtFp1 that have load feeder groups but no infeed group.
 * It creates one infeed group from the project's "MainCircuit.GlobalSettings" property and moves
 * every load feeder group under it. It then copies the global outside-cabinet air temperature and
 * minimum cross section into each group's electrical load. NeedsMigration only decides whether to
 * run and whether the user must confirm, while Migrate makes the changes and writes to session
 * storage whether anything was upgraded. Each created group and each touched load device is added
 * to the caller's collection so its version info can be refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    public class BeforeFp1Migrator : IProjectMigrator
    {
        /// <summary>
        /// Used only to build the name of the new infeed group.
        /// </summary>
        private readonly INameService m_NameService;
        private readonly IPersistentStorage m_SessionStorage;
        private readonly ILoadDataProviderIec m_LoadDataProvider;
        private readonly ITextProvider m_TextProvider;

        /// <summary>
        /// Projects whose source version is below this value are reported as needing migration.
        /// </summary>
        public System.Version TstVersionAtFp1 { get; } = new System.Version("2020.06");

        /// <summary>
        /// services and loadDataProvider are null-checked; textProvider is stored unchecked and is
        /// used by NeedsMigration when it needs a message.
        /// </summary>
        public BeforeFp1Migrator(ICpdServiceContainer services, ILoadDataProviderIec loadDataProvider, ITextProvider textProvider)
        {
            ArgumentValidator.AssertNotNull(() => services);
            ArgumentValidator.AssertNotNull(() => loadDataProvider);

            m_NameService = services.Backend.NameService;
            m_SessionStorage = services.Backend.SessionStorage;
            m_LoadDataProvider = loadDataProvider;
            m_TextProvider = textProvider;
        }

        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, System.Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            bool needsMigration = false;
            string migrationMessage = null;

            // Every older project needs migration, but a message is produced only in the case
            // Migrate acts on: load feeder groups exist and no infeed group does.
            if (sourceVersion < TstVersionAtFp1)
            {
                needsMigration = true;

                bool loadFeederGroupsPresent = graph.GetGroups().Any(LoadFeederIecExtensibleGroupType.IsLoadFeederGroup);
                bool infeedGroupPresent = graph.GetGroups().Any(InfeedIecExtensibleGroupType.IsInfeedGroup);

                if (loadFeederGroupsPresent && !infeedGroupPresent)
                {
                    migrationMessage = m_TextProvider.GetText("CreateInfeedForFP0ProjectsInfomessage");
                }
            }
            // RequiresConfirmation follows the message. An old project with two load feeders and
            // no infeed gives true; an old project that already has an infeed needs migration but
            // gives false.
            return new VersionMigrationNeededResult { NeedsMigration = needsMigration, MigrationMessage = migrationMessage, RequiresConfirmation = migrationMessage != null };
        }

        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            // Materialized into a list, so the loop below enumerates this snapshot rather than the
            // live groups while they are being moved.
            var loadFeederGroups = graph.GetGroups().Where(LoadFeederIecExtensibleGroupType.IsLoadFeederGroup).ToList();

            // An existing infeed group ends the migration here, before the session flag is
            // written.
            if (graph.GetGroups().Any(InfeedIecExtensibleGroupType.IsInfeedGroup)) return;

            bool upgradeDone = false;
            IExtensibleGroup infeedGroup = null;

            // Without the global settings property no infeed is created, no group is moved, and
            // the session flag is set to false.
            var globalSettingsProperty = graph.GetProject().GetProperty("MainCircuit.GlobalSettings");
            if (globalSettingsProperty != null)
            {
                var globalSettingsModel = new Fp0GlobalSettingsMigrationModel(Serializer.Instance.Deserialize<Fp0GlobalSettingsDeserializationModel>(globalSettingsProperty));

                foreach (var loadFeederGroup in loadFeederGroups)
                {
                    // The infeed group is created lazily on the first load feeder, so a project
                    // without load feeders gets none and upgradeDone stays false.
                    infeedGroup ??= CreateInfeedGroup(graph, globalSettingsModel, objectsToUpdateVersionInfo);
                    AddToInfeed(graph, loadFeederGroup, infeedGroup, globalSettingsModel, objectsToUpdateVersionInfo);

                    upgradeDone = true;
                }
            }
            m_SessionStorage.SetValue(Constants.CpdMigration, upgradeDone);
        }

        private void AddToInfeed(IGraph graph, IGroup loadFeederGroup, IReadOnlyGroup infeedGroup,
            Fp0GlobalSettingsMigrationModel migrationModel, ICollection<IPropertyContainer> objectsToRefreshVersionInfo)
        {
            graph.Move(loadFeederGroup, infeedGroup);

            Upgrade(loadFeederGroup, migrationModel, objectsToRefreshVersionInfo);
        }

        private void Upgrade(IGroup loadFeederGroup, Fp0GlobalSettingsMigrationModel migrationModel, ICollection<IPropertyContainer> objectsToRefreshVersionInfo)
        {
            // Takes the first electrical-load device in the group. If there is none,
            // GetElectricalLoad returns null and no load is saved.
            var loadDevice = loadFeederGroup.GetDevices().FirstOrDefault(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType);
            objectsToRefreshVersionInfo.Add(loadDevice);

            var electricalLoad = GetElectricalLoad(loadDevice);

            if (electricalLoad != null)
            {
                // Only these two values come from the old global settings; the changed model is
                // written back through the load data provider.
                electricalLoad.AirTemperatureOutsideCabinet = migrationModel.AmbientAirTemperatureOutside;
                electricalLoad.MinimumCableCrossSectionOutside = migrationModel.MinimumCrossSection;
                m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
            }
        }

        private IExtensibleGroup CreateInfeedGroup(IGraph graph, Fp0GlobalSettingsMigrationModel migrationModel, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            var project = graph.GetProject();
            // The group name comes from the name service, using the "InfeedGroupName" key for this
            // project.
            var infeedGroup = project.CreateGroup(m_NameService.CreateName(project, "InfeedGroupName"), CpdGroupTypes.InfeedIec);
            // The old infeed settings are wrapped in SerializableInfeedIecSettings and stored as a
            // string under InfeedSettingsPropertyId.
            var serializedSettings = Utility.SerializeToString(new SerializableInfeedIecSettings(migrationModel.InfeedSettings));
            infeedGroup.SetProperty(Constants.InfeedSettingsPropertyId, serializedSettings);
            objectsToUpdateVersionInfo.Add(infeedGroup);
            return infeedGroup;
        }

        private ElectricalLoadIecModel GetElectricalLoad(IDevice device)
        {
            if (device == null)
            {
                return null;
            }
            // Loads are looked up by the device's group, not by the device itself. The asserts
            // report a count other than one or a model of another type, and the "as" cast turns
            // such a model into null.
            List<IElectricalLoadIec> electricalLoads = m_LoadDataProvider.GetElectricalLoads(device.GetGroup()).ToList();

            CPDLogger.Assert(electricalLoads.Count == 1, "One electricl load should be returned");

            var electricalLoad = electricalLoads.FirstOrDefault() as ElectricalLoadIecModel;
            CPDLogger.Assert(electricalLoad != null, "Load should be of type ElectricalLoadModel");

            return electricalLoad;
        }
    }
}
