/*
 * Creates UL load feeders inside an infeed group. Both creation paths first make sure the infeed
 * carries serialized UL infeed settings, building them from the UL defaults only when the property
 * is absent. A load feeder is a named extensible group holding a named electrical load device and
 * its saved load model. Unless the load is a power supply, the group also gets a controls feeder.
 * The creation is then recorded together with the current feeder count.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Cyravex.Plugin;
using System.Linq.Expressions;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl
{
    public class LoadFeederUlGroupCreator : LoadFeederGroupCreatorBase, ILoadFeederGroupCreator<UL>
    {
        private readonly ILoadDataProviderUl m_LoadDataProvider;
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

        public LoadFeederUlGroupCreator(
            ILoadDataProviderUl loadDataProvider,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironment,
            INameService nameService,
            INavigationService navigationService,
            ICpdStatistics statistics)
        : base(nameService, navigationService, "CPDLoadFeederUlGroupName", "CPDLoadUlDeviceDefaultName", "CPDControlsUlGroupDefaultName", "InfeedGroupNameUL", statistics)
        {
            m_LoadDataProvider = loadDataProvider;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironment;
            // These inherited fields select the UL types; the load feeder group type and the
            // electrical load device type are the ones CreateLoadFeederInternal creates.
            m_ElectricalLoadDeviceType = CpdDeviceTypes.ElectricalLoadUl;
            m_InfeedExtensibleGroupType = CpdGroupTypes.InfeedUl;
            m_LoadFeederExtensibleGroupType = CpdGroupTypes.LoadFeederUl;
            m_FeederDeviceType = CpdGroupTypes.FeederConfigUl;
        }

        protected override LoadFeederGroupCreatorResultObjects CreateLoadFeederInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => infeedGroup);

            // Settings are initialized only when missing, so an existing infeed keeps its settings
            // and is not recorded again as a created infeed.
            if (infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId) == null)
            {
                InitInfeed(infeedGroup);
            }

            // Group and device names come from the name service, based on the parent and the name
            // keys given to the base constructor. Both new objects are stamped with the plugin
            // version name.
            var electricalLoadGroup = infeedGroup?.CreateGroup(m_NameService.CreateName(infeedGroup, m_GroupName), m_LoadFeederExtensibleGroupType);
            electricalLoadGroup?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);

            var electricalLoadDevice = electricalLoadGroup?.CreateDevice(m_ElectricalLoadDeviceType, m_NameService.CreateName(electricalLoadGroup, m_LoadDeviceName));
            electricalLoadDevice?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            // With no info, the load type defaults to a directly switched motor.
            var electricalLoadType = info?.ElectricalLoadType ?? CpdElectricalLoadType.MotorDirectlySwitched;
            // The load model is built for the new device and then written back to it through
            // SaveElectricalLoad.
            var electricalLoad = m_LoadDataProvider.CreateElectricalLoad(electricalLoadDevice, electricalLoadType);

            m_LoadDataProvider.SaveElectricalLoad(electricalLoadDevice, electricalLoad);

            // Only a power supply load (none exists under UL) skips creating the controls feeder
            // group.
            if (electricalLoadType != CpdElectricalLoadType.PowerSupply)
            {
                m_MainCircuitEnvironmentUl.CreateFeeder(electricalLoadGroup, m_NameService.CreateName(electricalLoadGroup, m_ControlsGroupName));
            }

            var result = new LoadFeederGroupCreatorResultObjects
            {
                ExtensibleGroup = electricalLoadGroup,
                Device = electricalLoadDevice
            };

            // This runs after the new group was added, so the count includes it: an infeed that
            // already held two UL load feeder groups is recorded with three.
            RecordForStatistics(info?.Source, infeedGroup);

            return result;
        }

        /// <summary>
        /// Only ensures the infeed has settings; the returned result has neither group nor device
        /// set.
        /// </summary>
        protected override LoadFeederGroupCreatorResultObjects CreateInfeedInternal(CreateLoadFeederGroupInfo info, IGroup infeedGroup, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => infeedGroup);

            if (infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId) == null)
            {
                InitInfeed(infeedGroup);
            }

            return new LoadFeederGroupCreatorResultObjects();
        }

        /// <summary>
        /// Serializes UL settings built from the environment's defaults into the property that the
        /// checks above read. The new infeed is recorded in statistics when a statistics object is
        /// present.
        /// </summary>
        private void InitInfeed(IGroup infeedGroup)
        {
            var infeedSettings = new InfeedUlSettings(m_MainCircuitEnvironmentUl.InfeedDefaultsUl);
            var infeedSettingsSerialized = Serializer.Instance.Serialize(infeedSettings);
            infeedGroup.SetProperty(Constants.InfeedSettingsPropertyId, infeedSettingsSerialized);
            m_Statistics?.RecordCreatedInfeed(infeedSettings);
        }

        /// <summary>
        /// Under any workflow, in which a LoadFeeder is going to be added to the project, its creation has to be recorded.
        /// </summary>
        private void RecordForStatistics(string source, IReadOnlyGroup infeedGroup)
        {
            var loadFeedersCount = infeedGroup.GetGroups().Count(LoadFeederUlExtensibleGroupType.IsLoadFeederGroup);

            m_Statistics.RecordCreatedLoadFeeder(source, loadFeedersCount, "UL");
        }
    }
}
