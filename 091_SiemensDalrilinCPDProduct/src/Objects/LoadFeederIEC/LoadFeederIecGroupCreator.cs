/*
 * Builds IEC load feeders and infeeds for the shared creator base, whose type fields and base
 * names the constructor fills. Creating a load feeder first initializes the infeed's settings if
 * they are absent. It then creates the feeder group, its electrical load device with saved load
 * data, an optional power socket and the main circuit feeder, tags that feeder with the group id
 * and records statistics. Creating an infeed only initializes its settings.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Utility = Siemens.Dalrilin.CPD.Common.Utility;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC
{
    public class LoadFeederIecGroupCreator : LoadFeederGroupCreatorBase, ILoadFeederGroupCreator<IEC>
    {
        private readonly ILoadDataProviderIec m_LoadDataProvider;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly IDeviceFactory m_DeviceFactory;

        public LoadFeederIecGroupCreator(ILoadDataProviderIec loadDataProvider, ICpdMainCircuitEnvironmentIec mainCircuitEnvironment, INameService nameService, INavigationService navigationService, ICpdStatistics statistics, IDeviceFactory deviceFactory)
            : base(nameService, navigationService, "Cpd_LoadFeeder", "Cpd_ElectricalLoad", "ControlsGroupName", "InfeedIec", statistics)
        {
            m_LoadDataProvider = loadDataProvider;
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_ElectricalLoadDeviceType = CpdDeviceTypes.ElectricalLoadIec;
            m_InfeedExtensibleGroupType = CpdGroupTypes.InfeedIec;
            m_LoadFeederExtensibleGroupType = CpdGroupTypes.LoadFeederIec;
            m_FeederDeviceType = CpdGroupTypes.FeederConfigIec;
            m_DeviceFactory = deviceFactory;
        }

        protected override LoadFeederGroupCreatorResultObjects CreateLoadFeederInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph)
        {
            // Requires an infeed group; the base methods pass null when info or graph is null.
            ArgumentValidator.AssertNotNull(() => infeedGroup);
            // Settings are written once per infeed, so a second feeder added to an existing infeed
            // keeps its settings and records no new infeed statistic.
            if (infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId) == null)
            {
                InitInfeed(infeedGroup);
            }

            var loadFeederExtensibleGroup = infeedGroup.CreateGroup(m_NameService.CreateName(infeedGroup, m_GroupName), m_LoadFeederExtensibleGroupType);
            loadFeederExtensibleGroup?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            var loadDevice = loadFeederExtensibleGroup?.CreateDevice(m_ElectricalLoadDeviceType, m_NameService.CreateName(loadFeederExtensibleGroup, m_LoadDeviceName));
            loadDevice?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            // Without info the load defaults to a directly switched motor, matching the info's own
            // default.
            var loadType = info?.ElectricalLoadType ?? CpdElectricalLoadType.MotorDirectlySwitched;
            var electricalLoad = m_LoadDataProvider.CreateElectricalLoad(loadDevice, loadType);
            m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
            // A power socket is added only for power socket loads whose net nominal voltage the
            // helper accepts, using the Mlfb of the first PowerSockets entry if there is one.
            if (loadType == CpdElectricalLoadType.PowerSocket && LoadIecHelpers.IsPowerSocketSupported(electricalLoad.ElectricalNet.NominalVoltage))
            {
                m_LoadDataProvider?.CreatePowerSocket(graph, m_NameService, m_DeviceFactory, loadFeederExtensibleGroup, DeviceData5SU.PowerSockets?.FirstOrDefault()?.Mlfb);
            }

            // The feeder is created after the load is saved, and GetFeeders below takes this
            // group's first feeder as the result.
            m_MainCircuitEnvironment.CreateFeeder(loadFeederExtensibleGroup, m_NameService.CreateName(loadFeederExtensibleGroup, m_ControlsGroupName));

            var returnObject = new LoadFeederGroupCreatorResultObjects
            {
                ExtensibleGroup = loadFeederExtensibleGroup,
                Device = loadDevice,
                Feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederExtensibleGroup).FirstOrDefault()
            };

            // Links the feeder back to its load feeder group by id.
            returnObject.Feeder?.SetProperty(Constants.LoadFeederGroupIdKey, loadFeederExtensibleGroup?.Id, graph);
            // Statistics run after creation, so the count includes the new group.
            RecordForStatistics(info?.Source, infeedGroup);
            return returnObject;
        }

        protected override LoadFeederGroupCreatorResultObjects CreateInfeedInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => infeedGroup);
            if (infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId) == null)
            {
                InitInfeed(infeedGroup);
            }

            return new LoadFeederGroupCreatorResultObjects();
        }

        private void InitInfeed(IGroup infeedGroup)
        {
            // The settings start from the global infeed and feeder defaults. A separate
            // InfeedIecSettings built from them goes to statistics, while the serialized settings
            // are stored on the group.
            var infeedSettings = SerializableInfeedIecSettings.CreateFromGlobalDefaults(m_MainCircuitEnvironment.InfeedDefaultsIec, m_MainCircuitEnvironment.FeederDefaultsIec);
            var infeedSettingsCopy = new InfeedIecSettings(infeedSettings);
            var serializedInfeedGroup = Utility.SerializeToString(infeedSettings);
            infeedGroup.SetProperty(Constants.InfeedSettingsPropertyId, serializedInfeedGroup);
            m_Statistics?.RecordCreatedInfeed(infeedSettingsCopy);
        }

        private void RecordForStatistics(string source, IReadOnlyGroup infeedGroup)
        {
            // Counts the infeed's direct subgroups that are IEC load feeder groups, for example 3
            // right after a third feeder is added.
            var countFeederGroups = infeedGroup.GetGroups().Count(LoadFeederIecExtensibleGroupType.IsLoadFeederGroup);
            m_Statistics.RecordCreatedLoadFeeder(source, countFeederGroups, "IEC");
        }
    }
}
