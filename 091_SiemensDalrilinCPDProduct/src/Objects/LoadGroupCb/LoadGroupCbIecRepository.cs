/*
 * Stores the IEC load group circuit breaker model as a serialized property on a dedicated
 * configuration group under a load group. Create adds that group and writes a new model. Get finds
 * the first such child group and deserializes the model, falling back to IEC feeder defaults, then
 * reattaches the group so later saves and article operations know where to write. The breaker
 * article is a device in that configuration group, and creating a new article first removes the
 * group's first device.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.MainCircuit;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    public class LoadGroupCbIecRepository : ILoadGroupCbIecRepository
    {
        private readonly IMainCircuitDefaults m_MainCircuitDefaults;
        protected readonly INameService m_NameService;
        private readonly IDeviceFactory m_DeviceFactory;

        public LoadGroupCbIecRepository(
            IMainCircuitDefaults mainCircuitDefaults,
            INameService nameService,
            IDeviceFactory deviceFactory
            )
        {
            m_MainCircuitDefaults = mainCircuitDefaults;
            m_NameService = nameService;
            m_DeviceFactory = deviceFactory;
        }

        public ILoadGroupCb CreateLoadGroupCb(IReadOnlyGroup loadGroupGroup, IGraph graph)
        {
            IGroup loadGroupGroupWriter = graph?.GetWriter(loadGroupGroup);
            var LoadGroupCbGroupName = m_NameService.CreateName(loadGroupGroupWriter, "LoadGroupCb");
            // The child group is named by the name service and given the LoadGroupCbConfig type,
            // which is what GetloadGroupCb and GetLoadGroupCbGroup look for.
            var loadGroupCbGroupWriter = loadGroupGroupWriter?.CreateGroup(LoadGroupCbGroupName, CpdGroupTypes.LoadGroupCbConfig);
            var loadGroupCb = new LoadGroupCbModel(loadGroupCbGroupWriter);
            string serializedModel = Serializer.Instance.Serialize(loadGroupCb);
            loadGroupCbGroupWriter?.SetProperty(Constants.LoadGroupCbPropertyId, serializedModel);
            loadGroupCbGroupWriter?.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            return loadGroupCb;
        }

        public ILoadGroupCb GetloadGroupCb(IReadOnlyGroup loadGroupGroup)
        {
            var loadGroupCbGroup = loadGroupGroup?.GetGroups().FirstOrDefault(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup);
            if (loadGroupCbGroup == null)
            {
                return null;
            }
            var properties = loadGroupCbGroup.GetProperty(Constants.LoadGroupCbPropertyId);
            var loadGroupCb = Serializer.Instance.Deserialize<LoadGroupCbModel>(properties);
            // A missing or unreadable property yields null, so a fresh model filled from the IEC
            // feeder defaults is used instead; it is not written back here.
            if (loadGroupCb == null)
            {
                loadGroupCb = new LoadGroupCbModel();
                InitLoadGroupCbModel(loadGroupCb);
            }
            // The group is assigned after deserializing so the model points at the group it was
            // read from, which the two-argument save and the article methods use as their target.
            loadGroupCb.Group = loadGroupCbGroup;
            return loadGroupCb;
        }

        /// <summary>
        /// Writes the serialized model onto whichever group is passed; ILoadGroupCb implementations
        /// other than LoadGroupCbModel are ignored.
        /// </summary>
        public void SaveLoadGroupCb(ILoadGroupCb loadGroupCb, IReadOnlyGroup loadGroupGroup, IGraph graph)
        {
            if (loadGroupCb is LoadGroupCbModel loadGroupCbModel)
            {
                var loadGroup = graph?.GetWriter(loadGroupGroup);
                var serializedModel = Serializer.Instance.Serialize(loadGroupCbModel);
                loadGroup?.SetProperty(Constants.LoadGroupCbPropertyId, serializedModel);
            }
        }

        /// <summary>
        /// Saves onto the model's own Group, the configuration group set when the model was created
        /// or read.
        /// </summary>
        public void SaveLoadGroupCb(ILoadGroupCb loadGroupCb, IGraph graph)
        {
			if (loadGroupCb is not LoadGroupCbModel loadGroupCbModel)
			{
				return;
			}
			var loadGroupCbGroup = loadGroupCbModel.Group;
			SaveLoadGroupCb(loadGroupCb, loadGroupCbGroup, graph);
        }

        public void DeleteLoadGroupCb(IReadOnlyGroup loadGroupCbGroup, IGraph graph) => graph?.Remove(loadGroupCbGroup);

        public IReadOnlyGroup GetLoadGroupCbGroup(IReadOnlyGroup loadGroupGroup)
    => loadGroupGroup?.GetGroups().FirstOrDefault(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup);

        /// <summary>
        /// Replaces the article: any existing article device is removed first, so an empty mlfb or
        /// a model of another type just clears it and returns null. Otherwise a motor starter
        /// protector device is created from the mlfb in the configuration group.
        /// </summary>
        public IDevice CreateloadGroupCbArticleDevice(ILoadGroupCb loadGroupCb, string mlfb, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            RemoveLoadGroupCbArticle(loadGroupCb, graph);

            if (!string.IsNullOrEmpty(mlfb) && loadGroupCb is LoadGroupCbModel loadGroupCbModel)
            {
                var loadGroupCbWriter = graph.GetWriter(loadGroupCbModel.Group);
                DeviceType device_type = DeviceType.DalrilinMotorStarterProtector;
                if (device_type != null)
                {
                    var deviceName = m_NameService.CreateName(loadGroupCbWriter, "LoadGroupCb");

                    IDevice loadGroupCbArticleDevice = m_DeviceFactory.CreateDevice(device_type, deviceName, loadGroupCbWriter, new[] { mlfb });

                    // The new device keeps the mlfb it was created from and is flagged as a load
                    // group protection device.
                    loadGroupCbArticleDevice.SetProperty(Constants.InitialMlfbKey, mlfb);
                    loadGroupCbArticleDevice.SetProperty(Constants.IsLoadgroupProtectionDevice, bool.TrueString);
                    return loadGroupCbArticleDevice;
                }
            }
            return null;
        }

        public void RemoveLoadGroupCbArticle(ILoadGroupCb loadGroupCb, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);
            if (loadGroupCb is LoadGroupCbModel loadGroupCbModel)
            {
                var loadGroupCbWriter = graph.GetWriter(loadGroupCbModel.Group);
                // Only the first device of the configuration group is treated as the article and
                // removed.
                IDevice loadGroupCbArticleDevice = loadGroupCbWriter.GetDevices().FirstOrDefault();
                if (loadGroupCbArticleDevice != null)
                {
                    loadGroupCbWriter.Remove(loadGroupCbArticleDevice);
                }
            }
        }

        /// <summary>
        /// Fills a model with IEC feeder defaults: connection type and cable characteristics come
        /// through the feeder defaults helper, and the inside temperature comes straight from the
        /// defaults. The model is also set to count in the infeed sum current. A null model is left
        /// untouched.
        /// </summary>
        protected void InitLoadGroupCbModel(ILoadGroupCb breaker)
        {
            IFeederDefaultsIec feederDefaults = m_MainCircuitDefaults.FeederDefaultsIec;
            var feeder = new FeederDefaultsIecHelper(feederDefaults);
            if (breaker != null)
            {
                breaker.ConnectionType = feeder.ConnectionType;//Set from ElectricalSettings
                breaker.TemperatureInsideCabinet = feederDefaults.TemperatureInside;
                breaker.CableCharactersticsInsideCabinet = new IecCablePropertiesModel()
                {
                    NoOfLoadsInDuct = feeder.NoOfLoadsInDuct, //Should be from ElectricalSettings > Installation method - Set from ElectricalSettings
                    ConductorMaterial = feeder.ConductorMaterial, //Should be from ElectricalSettings > Conductor material - Set from ElectricalSettings
                    Isolation = feeder.Isolation, //Should be from ElectricalSettings > Isolation - Set from ElectricalSettings
                    IecInstallationMethod = feeder.InstallationMethod
                };
                breaker.IsInInfeedSumCurrent = LoadGroupInInfeedSumCurrent.Yes;
			}
        }
    }
}
