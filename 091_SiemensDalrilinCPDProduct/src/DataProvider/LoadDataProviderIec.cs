using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;

namespace Siemens.Dalrilin.CPD.Product.DataProvider
{
    public class LoadDataProviderIec : ILoadDataProviderIec
    {
        public LoadDataProviderIec(ICpdMainCircuitEnvironmentIec mainCircuitEnvironment)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
        }

        public void SetSinamicsLoadHelper(ISinamicsLoadHelper sinamicsLoadHelper)
        {
            m_SinamicsLoadHelper = sinamicsLoadHelper;
        }

        /// <summary>
        ///     Creates an electrical load model with default values for all properties.
        ///     DeviceId is set to the Id of the given device.
        ///     The created load is stored in the LoadDataProvider under the Id of the given device, replacing any existing load.
        ///     Model can be saved to a device by calling SaveElectricalLoad once the device exists.
        /// </summary>
        public IElectricalLoadIec CreateElectricalLoad(IReadOnlyDevice device, CpdElectricalLoadType electricalLoadType)
        {
            ArgumentValidator.AssertNotNull(() => device);

            // Only the first infeed of the device's group supplies the net; with no infeed the net
            // stays null.
            var supplyVoltage = m_MainCircuitEnvironment.GetInfeeds(device.GetGroup()).FirstOrDefault();

            var id = device.Id;
            var load = new ElectricalLoadIecModel
                       {
                           Id = Guid.NewGuid().ToString(),
                           DeviceId = id,
                           Device = device,
                           ElectricalNet = supplyVoltage?.ElectricalNet
                       };
            var defaultsHelper = new LoadDefaultsIecHelper(m_MainCircuitEnvironment.LoadDefaultsIec);

            load.IECUtilizationCategory = defaultsHelper.UtilizationCategory;
            load.LoadType = electricalLoadType;
            load.CableOutside.IecInstallationMethod = defaultsHelper.InstallationMethod;
            load.CableOutside.Isolation = defaultsHelper.Isolation;
            load.CableOutside.ConductorMaterial = defaultsHelper.ConductorMaterial;
            load.CableOutside.NoOfLoadsInDuct = defaultsHelper.NoOfLoadsInDuct;
            load.AirTemperatureOutsideCabinet = defaultsHelper.TemperatureOutside;
            load.MinimumCableCrossSectionOutside = defaultsHelper.MinimumCableCrossSectionOutside;
            load.ConcurrencyGroup = ConcurrencyGroup.Default;
            load.MotorEfficiencyClass = MotorEfficiencyClass.Ie3;
            load.OperatingMode = MotorOperatingMode.Continuous;
            // Load types missing from the default table fall back to Inside, which then gives the
            // fixed inside cable length.
            load.LoadLocation = m_DefaultLoadLocationsForLoadType.TryGetValue(electricalLoadType, out var loadLocation)
                                    ? loadLocation
                                    : LoadLocation.InsideCabinet;

            // The location must be set before this call, because the default length depends on it.
            var defaultCableLength = GetDefaultCableLength(load.LoadLocation);

            LoadIecHelpers.SetCompleteCableLength(load, defaultCableLength);

            // The configured outside temperature is clamped into the IEC range, so an out-of-range
            // default never reaches a new load. The comparison uses the whole-degree value from
            // GetInt.
            if (load.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade) < IecConstants.MinimumAmbientAirTemperatureOutside)
            {
                load.AirTemperatureOutsideCabinet = IecConstants.MinimumAmbientAirTemperatureOutside.As(Unit.DegreeCentiGrade);
            }

            if (load.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade) > IecConstants.MaximumAmbientAirTemperatureOutside)
            {
                load.AirTemperatureOutsideCabinet = IecConstants.MaximumAmbientAirTemperatureOutside.As(Unit.DegreeCentiGrade);
            }

            load.UserDefinedLoad.KindOfLoad = KindOfLoad.None;
            // The first supported phase connection for the load type becomes the default; if none
            // is listed the Pole keeps its type default.
            load.Pole = AvailableInGui.GetSupportedPhaseConnections(electricalLoadType).FirstOrDefault();

            // Any load already registered under this device Id is replaced, so at most one model
            // exists per device.
            if (m_ElectricalLoads.ContainsKey(id))
            {
                m_ElectricalLoads[id] = load;
            }
            else
            {
                m_ElectricalLoads.Add(id, load);
            }

            return load;
        }

        /// <summary>
        /// Returns the default cable length for a location. Inside always uses the fixed inside
        /// length. Any other location uses the configured default, clamped to the IEC minimum and
        /// maximum, compared as whole metres.
        /// </summary>
        public ValueWithUnit GetDefaultCableLength(LoadLocation loadLocation)
        {
            var defaultsHelper = new LoadDefaultsIecHelper(m_MainCircuitEnvironment.LoadDefaultsIec);

            if (loadLocation == LoadLocation.InsideCabinet)
            {
                return CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter);
            }

            var cableLength = defaultsHelper.CableLength;

            // A configured length below the minimum returns the minimum itself rather than the
            // configured value.
            if (cableLength.GetInt(Unit.Meter) < IecConstants.MinimumCableLength)
            {
                return IecConstants.MinimumCableLength.As(Unit.Meter);
            }

            if (cableLength.GetInt(Unit.Meter) > IecConstants.MaximumCableLength)
            {
                return IecConstants.MaximumCableLength.As(Unit.Meter);
            }

            return cableLength;
        }

        /// <summary>
        /// Without an explicit type, a new load is created as a Motor, which by default sits
        /// outside the cabinet.
        /// </summary>
        public IElectricalLoadIec CreateElectricalLoad(IReadOnlyDevice device)
        {
            return CreateElectricalLoad(device, CpdElectricalLoadType.MotorDirectlySwitched);
        }

        /// <summary>
        ///     Saves properties of a load to the corresponding device. <see cref="CreateElectricalLoad" />
        /// </summary>
        public void SaveElectricalLoad(IDevice device, IElectricalLoadIec load)
        {
            WriteElectricalLoadToDevice(device, load);
        }

        /// <summary>
        ///     Loads saved electrical loads from a collection of load devices. E.g. after loading a project.
        ///     Loads of devices that are already known to the LoadDataProvider are kept.
        /// </summary>
        public void InitLoadsFromLoadDevices(IEnumerable<IReadOnlyDevice> loadDevices)
        {
            ArgumentValidator.AssertNotNull(() => loadDevices);

            foreach (var loadDevice in loadDevices)
            {
                var load = ReadElectricalLoadFromDevice(loadDevice);

                if (load != null)
                {
                    // SIRCPD-2777
                    // Ids are saved in the load userProperties.
                    // This means IDs had to change in userProperties when pasting a load.
                    // Accept a changed DeviceId (deserialized from userProperties) if it happened due to a paste operation.
                    CPDLogger.Assert(loadDevice.Id == load.DeviceId, "DeviceId saved in load should not have changed after loading a project");
                    // The live device Id wins over the one stored in the serialized data, because
                    // a pasted device carries the user properties of its source.
                    load.DeviceId = loadDevice.Id;
                    // TryAdd keeps a load already cached for this device Id, so models created or
                    // edited during the session are not overwritten by the saved copy.
                    m_ElectricalLoads.TryAdd(loadDevice.Id, load);
                }
                else
                {
                    CPDLogger.Assert(false, "load was null after loading project containing a load device");
                }
            }
        }

        public void DeleteAllLoads()
        {
            m_ElectricalLoads.Clear();
        }

        /// <summary>
        /// The whole load is stored as one JSON string under a single property, so every save
        /// replaces all earlier load data on the device.
        /// </summary>
        public static void WriteElectricalLoadToDevice(IPropertyContainer propertyContainer, IElectricalLoadIec load)
        {
            ArgumentValidator.AssertNotNull(() => propertyContainer);
            ArgumentValidator.AssertNotNull(() => load);

            var jsonString = Utility.SerializeToString(new SerializableLoadIec(load));
            propertyContainer.SetProperty(Constants.ElectricalLoadPropertyId, jsonString);
        }

        /// <returns>
        ///     Null if there is no electrical load configured on the given device. Otherwise the load represented by the
        ///     device.
        /// </returns>
        public ElectricalLoadIecModel ReadElectricalLoadFromDevice(IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => device);

            var serializableLoad = ReadSerializableLoadFromDevice(device);

            if (serializableLoad == null)
            {
                return null;
            }

            // The model is rebuilt from the serialized data with its stored Id. The device
            // reference and electrical net are not persisted, so they are set again on each read.
            var load = serializableLoad.GetAsElectricalLoadModel();
            load.Device = device;

            var supplyVoltage = m_MainCircuitEnvironment.GetInfeeds(device.GetGroup()).FirstOrDefault();

            load.ElectricalNet = supplyVoltage?.ElectricalNet;
            return load;
        }

        /// <summary>
        ///     Updates a load model based on the corresponding load device.
        ///     If the load device doesn'T exist or is not configured this will take no action.
        /// </summary>
        public void UpdateElectricalLoadFromDevice(ElectricalLoadIecModel electricalLoad, IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            ArgumentValidator.AssertNotNull(() => device);

            // If the device holds no readable load data, the model is left as it is.
            var serializableLoad = ReadSerializableLoadFromDevice(device);

            if (serializableLoad == null)
            {
                return;
            }

            // Serialized values are copied into the existing model, so references to it held
            // elsewhere see the update.
            serializableLoad.UpdateElectricalLoad(electricalLoad);

            var supplyVoltage = m_MainCircuitEnvironment.GetInfeeds(device.GetGroup()).FirstOrDefault();
            electricalLoad.Device = device;
            electricalLoad.ElectricalNet = supplyVoltage?.ElectricalNet;

            // This branch applies only to frequency converter loads whose line-side device lookup
            // finds a Sizer device. It requires SetSinamicsLoadHelper to have been called first.
            if (electricalLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled &&
                m_SinamicsLoadHelper.TryGetSizerLineSideDevice(device, out var lineSideDevice).found)
            {
                m_SinamicsLoadHelper.UpdateLoadFromFrequencyConverter(electricalLoad, lineSideDevice);
            }
        }

        /// <summary>
        ///     Updates all load models based on the load devices.
        ///     Devices without a known model get a new model if they contain saved load data.
        /// </summary>
        /// <param name="loadFeederGroup">a group that should contain a voltage source and a load device</param>
        public IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGroup loadFeederGroup)
        {
            ArgumentValidator.AssertNotNull(() => loadFeederGroup);

            var loadDevices = loadFeederGroup.GetDevices()
                                             .Where(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType);

            // The result is evaluated lazily. The cache and the models are only updated while the
            // caller enumerates, and again on every enumeration.
            return GetElectricalLoadsIterator(loadDevices);
        }

        /// <summary>
        ///     Updates all load models based on the existing load devices in the graph.
        ///     Devices without a known model get a new model if they contain saved load data.
        /// </summary>
        public IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            var loadDevices = graph.GetDevices()
                                   .Where(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType);

            return GetElectricalLoadsIterator(loadDevices);
        }

        private IEnumerable<IElectricalLoadIec> GetElectricalLoadsIterator(IEnumerable<IReadOnlyDevice> loadDevices)
        {
            foreach (var device in loadDevices)
            {
                // We need the contents of the dictionary to be up to date, so this if-statement does an up-to-date and its side effect is adding missing loads
                // TryAdd will return false if the device doesn't have serialized load properties or has some deserialization errors
                if (m_ElectricalLoads.ContainsKey(device.Id) || TryAddingLoadToLoadListDirectlyFromDevice(device))
                {
                    var load = m_ElectricalLoads[device.Id] as ElectricalLoadIecModel;

                    UpdateElectricalLoadFromDevice(load, device);
                    if (load != null)
                    {
                        // The display name is taken from the device each time the loads are
                        // listed, so renaming the device is reflected in the load.
                        load.DisplayName = device.GetName();
                        yield return load;
                    }
                }
            }
        }

        private static SerializableLoadIec ReadSerializableLoadFromDevice(IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => device);

            SerializableLoadIec serializableLoad = null;

            try
            {
                serializableLoad = Utility.DeserializeFromString<SerializableLoadIec>(device.GetProperty(Constants.ElectricalLoadPropertyId));

                if (serializableLoad == null)
                {
                    return null;
                }

                // The stored DeviceId is replaced by the Id of the device being read, so copied
                // property data always maps to its current device.
                serializableLoad.DeviceId = device.Id;
            }
            catch (Exception ex) when (Utility.IsSerializationException(ex))
            {
                return null;
            }

            return serializableLoad;
        }

        /// <param name="loadDevice">Must refer to a device that contains valid electrical load save data</param>
        /// <returns>
        ///     true if the load was successfully added to the LoadDataProvider's load list directly from the data in the
        ///     device
        /// </returns>
        private bool TryAddingLoadToLoadListDirectlyFromDevice(IReadOnlyDevice loadDevice)
        {
            var serializableLoad = ReadSerializableLoadFromDevice(loadDevice);

            if (serializableLoad == null)
            {
                return false;
            }

            var loadModel = new ElectricalLoadIecModel();
            serializableLoad.UpdateElectricalLoad(loadModel);
            loadModel.DeviceId = loadDevice.Id;
            loadModel.Device = loadDevice;
            // Each model built this way gets a fresh Id, so the same device read twice yields
            // different load Ids.
            loadModel.Id = Guid.NewGuid().ToString();

            var infeed = m_MainCircuitEnvironment.GetInfeeds(loadDevice.GetGroup()).FirstOrDefault();
            loadModel.ElectricalNet = infeed?.ElectricalNet;

            m_ElectricalLoads.Add(loadDevice.Id, loadModel);
            return true;
        }

        /// <summary>
        ///     Adjusts parameters of the given load to the updated loadType,
        ///     so that the load properties do not contradict each other
        /// </summary>
        public void AdjustLoadPropertiesToLoadType(ElectricalLoadIecModel load, CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
        {
            ArgumentValidator.AssertNotNull(() => load);

            // An unchanged type leaves location, cable length and pole as the user set them.
            if (oldLoadType == newLoadType)
            {
                return;
            }

            // Location and cable length are reset only when the new type has a default location
            // that differs from the current one. An unchanged location keeps any user-set cable
            // length.
            if (m_DefaultLoadLocationsForLoadType.TryGetValue(newLoadType, out var defaultLoadLocation) && defaultLoadLocation != load.LoadLocation)
            {
                load.LoadLocation = defaultLoadLocation;

                if (defaultLoadLocation == LoadLocation.InsideCabinet)
                {
                    LoadIecHelpers.SetCompleteCableLength(load, CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter));
                }
                else if (defaultLoadLocation == LoadLocation.OutsideCabinet)
                {
                    LoadIecHelpers.SetCompleteCableLength(load, m_MainCircuitEnvironment.LoadDefaultsIec.CableLength);
                }
            }

            var supportedPoles = AvailableInGui.GetSupportedPhaseConnections(newLoadType);

            // The pole is kept if the new type supports it; otherwise the first supported
            // connection is used. First throws if the type lists no connections.
            if (!supportedPoles.Contains(load.Pole))
            {
                load.Pole = supportedPoles.First();
            }
        }

        public void CreatePowerSocket(IGraph graph, INameService nameService, IDeviceFactory deviceFactory, IReadOnlyGroup loadFeederGroup, string mlfb)
        {
            if (graph == null)
            {
                return;
            }

            // Existing socket outlets are always removed first, so the group holds at most the one
            // outlet created here. A null mlfb therefore only deletes.
            DeletePowerSocket(graph, loadFeederGroup);
            if (mlfb != null)
            {
                // The order number is normalized before it is passed to the device factory.
                mlfb = Mlfb.Format(mlfb);

                var group = graph.GetWriter(loadFeederGroup);
                // A null name service or device factory silently skips creation, after the old
                // outlets have already been removed.
                var pluggableInfeedName = nameService?.CreateName(group, Strings.PowerSocket);

                // Create the load socket device
                deviceFactory?.CreateDevice(DeviceType.SocketOutlets, pluggableInfeedName, group, mlfb.Yield());
            }
        }

        public void DeletePowerSocket(IGraph graph, IReadOnlyGroup loadFeederGroup)
        {
            if (graph != null)
            {
                // Remove the power socket
                graph.Remove(loadFeederGroup?.GetDevices().Where(x => x.DeviceType.Equals(DeviceType.SocketOutlets)).ToArray());
            }
        }

        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private ISinamicsLoadHelper m_SinamicsLoadHelper;
        /// <summary>
        /// Loads are keyed by device Id, so each device has at most one cached model.
        /// </summary>
        private readonly Dictionary<string, IElectricalLoadIec> m_ElectricalLoads = new Dictionary<string, IElectricalLoadIec>();

        /// <summary>
        /// Default load location per load type. Motors and heaters default to outside the cabinet;
        /// all other listed types default to inside.
        /// </summary>
        private readonly Dictionary<CpdElectricalLoadType, LoadLocation> m_DefaultLoadLocationsForLoadType =
            new Dictionary<CpdElectricalLoadType, LoadLocation>
            {
                [CpdElectricalLoadType.MotorDirectlySwitched] = LoadLocation.OutsideCabinet,
                [CpdElectricalLoadType.MotorSoftStarted] = LoadLocation.OutsideCabinet,
                [CpdElectricalLoadType.PowerSupply] = LoadLocation.InsideCabinet,
                [CpdElectricalLoadType.UserDefinedLoad] = LoadLocation.InsideCabinet,
                [CpdElectricalLoadType.MotorSinamicsControlled] = LoadLocation.InsideCabinet
            };
    }
}
