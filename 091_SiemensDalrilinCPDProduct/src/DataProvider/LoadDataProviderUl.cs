/*
 * Keeps one UL electrical load model per device id in a cache, and moves loads between that cache
 * and a serialized string property on each load device. The two GetElectricalLoads overloads pick
 * out load devices, fill the cache lazily by deserializing the device property, then refresh each
 * cached model from its device before yielding it. CreateElectricalLoad builds a new model from
 * the environment's UL load defaults, clamps cable length and outside air temperature, and
 * replaces any cached entry for that device. The write methods serialize a model back into the
 * device property. InitLoadsFromLoadDevices seeds the cache after a project is loaded, and
 * DeleteAllLoads empties it.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using System.Collections.Generic;
using System;
using System.Linq;
using Siemens.Dalrilin.CPD.Product.Objects;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Product.DataProvider
{
    public class LoadDataProviderUl : ILoadDataProviderUl
    {
        /// <summary>
        /// Supplies the infeeds of a group, whose first entry gives each load its ElectricalNet,
        /// and the UL load defaults used when creating loads and changing load types.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

        /// <summary>
        /// Cache keyed by device id, so a device has at most one load here. CreateElectricalLoad
        /// overwrites an existing entry, while InitLoadsFromLoadDevices keeps the first one it
        /// finds.
        /// </summary>
        private readonly Dictionary<string, IElectricalLoadUl> m_ElectricalLoads =
            new Dictionary<string, IElectricalLoadUl>();

        /// <summary>
        /// Load types not listed here fall back to InsideCabinet in CreateElectricalLoad, and keep
        /// their current location in AdjustLoadPropertiesToLoadType.
        /// </summary>
        private readonly Dictionary<CpdElectricalLoadType, LoadLocation> m_DefaultLoadLocationsForLoadType = new Dictionary<CpdElectricalLoadType, LoadLocation>()
        {
            [CpdElectricalLoadType.MotorDirectlySwitched] = LoadLocation.OutsideCabinet,
            [CpdElectricalLoadType.MotorSoftStarted] = LoadLocation.OutsideCabinet,
        };

        public LoadDataProviderUl(ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
        {
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
        }

        public IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGroup group)
        {
            ArgumentValidator.AssertNotNull(() => group);

            // When the given group is not a load feeder group, its parent is searched instead.
            // Only the devices of that one group are considered.
            var feederGroupForLoads = LoadFeederUlExtensibleGroupType.IsLoadFeederGroup(group) ? group : group.GetParent();
            IEnumerable<IReadOnlyDevice> loadDevices = feederGroupForLoads.GetDevices().Where(ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType);

            // The iterator is lazy, so the cache is filled and loads are refreshed only when the
            // caller enumerates the result, and again on each new enumeration.
            return GetElectricalLoadsIterator(loadDevices);
        }

        public IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            IEnumerable<IReadOnlyDevice> loadDevices = graph.GetDevices().Where(ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType);

            return GetElectricalLoadsIterator(loadDevices);
        }

        public IElectricalLoadUl CreateElectricalLoad(IReadOnlyDevice device, CpdElectricalLoadType electricalLoadType)
        {
            ArgumentValidator.AssertNotNull(() => device);
            // Without any infeed for the device's group, the load's ElectricalNet stays null.
            var infeed = m_MainCircuitEnvironmentUl.GetInfeeds(device.GetGroup()).FirstOrDefault();

            string deviceId = device.Id;
            var load = new ElectricalLoadUlModel
            {
                Id = Guid.NewGuid().ToString(),
                DeviceId = deviceId,
                Device = device,
                ElectricalNet = infeed?.ElectricalNet,
            };

            var loadDefaultsUlHelper = new LoadDefaultsUlHelper(m_MainCircuitEnvironmentUl.LoadDefaultsUl);
            load.LoadType = electricalLoadType;
            load.CableOutside.MaximumTerminalTemperature = loadDefaultsUlHelper.MaximumTerminalTemperature;
            load.CableOutside.ConductorType = UlConductorType.UncoatedCopper;
            load.SetCompleteCableLength(loadDefaultsUlHelper.CableLength);
            load.CableOutside.NoOfLoadedConductorsInDuct = loadDefaultsUlHelper.NoOfLoadsInDuct;
            load.AirTemperatureOutsideCabinet = loadDefaultsUlHelper.TemperatureOutside;
            load.MinimumCableCrossSectionOutside = loadDefaultsUlHelper.MinimumCableCrossSectionOutside;
            load.ConcurrencyGroup = ConcurrencyGroup.Default;
            load.PowerFactor = 0;
            load.EfficiencyFactor = 0;
            load.ServiceFactor = UlConstants.DefaultServiceFactor;
            // For example, MotorSoftStarted gets OutsideCabinet, while any unlisted type is placed
            // InsideCabinet.
            load.LoadLocation = m_DefaultLoadLocationsForLoadType.TryGetValue(electricalLoadType, out LoadLocation loadLocation) ? loadLocation : LoadLocation.InsideCabinet;

            // The defaults are clamped into the UL range, lower bound first and then upper bound,
            // comparing whole meters. A default length below MinimumCableLength ends up exactly at
            // the minimum.
            if (load.GetCompleteCableLength().GetInt(Unit.Meter) < UlConstants.MinimumCableLength)
            {
                load.SetCompleteCableLength(UlConstants.MinimumCableLength.As(Unit.Meter));
            }
            if (load.GetCompleteCableLength().GetInt(Unit.Meter) > UlConstants.MaximumCableLength)
            {
                load.SetCompleteCableLength(UlConstants.MaximumCableLength.As(Unit.Meter));
            }
            // Applies the same clamping to the outside air temperature, compared in whole degrees
            // Celsius.
            if (load.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade) < UlConstants.MinimumAmbientAirTemperatureOutside)
            {
                load.AirTemperatureOutsideCabinet = UlConstants.MinimumAmbientAirTemperatureOutside.As(Unit.DegreeCentiGrade);
            }
            if (load.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade) > UlConstants.MaximumAmbientAirTemperatureOutside)
            {
                load.AirTemperatureOutsideCabinet = UlConstants.MaximumAmbientAirTemperatureOutside.As(Unit.DegreeCentiGrade);
            }
            load.UserDefinedLoad.KindOfLoad = KindOfLoad.AC1;
            // Uses the first phase connection the type supports. If the type supports none, Pole
            // gets the default value of its type.
            load.Pole = electricalLoadType.GetSupportedPhaseConnections().FirstOrDefault();

            // Creating a load for a device that already has one replaces the cached load instead
            // of throwing.
            if (m_ElectricalLoads.ContainsKey(deviceId))
            {
                m_ElectricalLoads[deviceId] = load;
            }
            else
            {
                m_ElectricalLoads.Add(deviceId, load);
            }

            return load;
        }

        public IElectricalLoadUl CreateElectricalLoad(IReadOnlyDevice device)
        {
            // A load created without a type defaults to a directly switched motor.
            return CreateElectricalLoad(device, CpdElectricalLoadType.MotorDirectlySwitched);
        }

        /// <summary>
        /// Only the device property is written. The cache is not touched.
        /// </summary>
        public void SaveElectricalLoad(IDevice device, IElectricalLoadUl load)
        {
            WriteElectricalLoadToDevice(device, load);
        }

        public static void SaveElectricalLoad(IGroup group, IElectricalLoadUl load)
        {
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => load);

            // Writes to the first load device found in the group. A group without one fails the
            // assertion before anything is written.
            var device = group.GetDevices().FirstOrDefault(ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType);
            ArgumentValidator.CustomAssert(group, x => device != null, "Group did not contain an Electrical Load", nameof(group));

            WriteElectricalLoadToDevice(device, load);
        }

        public void InitLoadsFromLoadDevices(IEnumerable<IReadOnlyDevice> loadDevices)
        {
            ArgumentValidator.AssertNotNull(() => loadDevices);
            // Each device's stored load is read into the cache. A device whose property cannot be
            // read, or whose stored id differs from the device id, is only reported through a
            // logger assertion and does not stop the loop.
            foreach (IReadOnlyDevice loadDevice in loadDevices)
            {
                var load = ReadElectricalLoadUlFromDevice(loadDevice);
                if (load != null)
                {
                    CPDLogger.Assert(loadDevice.Id == load.DeviceId, "DeviceId saved in load should not have changed after loading a project");
                    // The device id is applied anyway, so the cache key and the load's DeviceId
                    // always match.
                    load.DeviceId = loadDevice.Id;
                    // TryAdd keeps an entry that is already cached and drops the newly read load.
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
        /// Nothing changes when the type stays the same. Otherwise the location is switched only
        /// when the new type is in the default map with a different location. The cable length is
        /// then reset: to the inside constant, or to the environment's default outside length.
        /// </summary>
        public void AdjustLoadPropertiesToLoadType(ElectricalLoadUlModel load, CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
        {
            ArgumentValidator.AssertNotNull(() => load);
            if (oldLoadType == newLoadType)
            {
                return;
            }

            if (m_DefaultLoadLocationsForLoadType.TryGetValue(newLoadType, out LoadLocation loadLocation) && loadLocation != load.LoadLocation)
            {
                load.LoadLocation = loadLocation;
                switch (loadLocation)
                {
                    case LoadLocation.InsideCabinet:
                        load.SetCompleteCableLength(CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter));
                        break;
                    case LoadLocation.OutsideCabinet:
                        load.SetCompleteCableLength(m_MainCircuitEnvironmentUl.LoadDefaultsUl.CableLength);
                        break;
                }
            }

            var allowedPoleValues = newLoadType.GetSupportedPhaseConnections();
            // A pole the new type does not allow is replaced by the first allowed one. First
            // throws when the type allows none.
            if (!allowedPoleValues.Contains(load.Pole))
            {
                load.Pole = allowedPoleValues.First();
            }
        }

        #region load reading and writing

        /// <summary>
        /// Copies the values stored on the device into the existing model, then reattaches the
        /// device and its current electrical net. If the property is missing or cannot be
        /// deserialized, the model is left unchanged.
        /// </summary>
        public void UpdateElectricalLoadFromDevice(ElectricalLoadUlModel electricalLoad, IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            ArgumentValidator.AssertNotNull(() => device);

            SerializableLoadUl serializableLoad = ReadSerializableLoadUlFromDevice(device);
            if (serializableLoad is null)
            {
                return;
            }

            serializableLoad.UpdateElectricalLoad(electricalLoad);
            var infeed = m_MainCircuitEnvironmentUl.GetInfeeds(device.GetGroup()).FirstOrDefault();

            electricalLoad.Device = device;
            electricalLoad.ElectricalNet = infeed?.ElectricalNet;
        }

        /// <summary>
        /// Returns a new model built from the device property, or null when the property is missing
        /// or cannot be deserialized. The result is not added to the cache.
        /// </summary>
        public ElectricalLoadUlModel ReadElectricalLoadUlFromDevice(IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => device);

            SerializableLoadUl deserializedLoad = ReadSerializableLoadUlFromDevice(device);

            if (deserializedLoad is null)
            {
                return null;
            }

            ElectricalLoadUlModel load = deserializedLoad.GetAsElectricalLoadModel();
            load.Device = device;
            var infeed = m_MainCircuitEnvironmentUl.GetInfeeds(device.GetGroup()).FirstOrDefault();
            load.ElectricalNet = infeed?.ElectricalNet;

            return load;
        }

        /// <summary>
        /// Stores the load under the same property id that the read methods deserialize from, so a
        /// written load can later be read back from that device.
        /// </summary>
        public static void WriteElectricalLoadToDevice(IPropertyContainer propertyContainer, IElectricalLoadUl load)
        {
            ArgumentValidator.AssertNotNull(() => propertyContainer);
            ArgumentValidator.AssertNotNull(() => load);

            string serializedLoad = new SerializableLoadUl(load).SerializeToString();
            propertyContainer.SetProperty(Constants.ElectricalLoadPropertyId, serializedLoad);
        }

        /// <summary>
        /// A device is skipped when it has no cached load and its property yields none. Every load
        /// that is yielded is first refreshed from its device and renamed after it.
        /// </summary>
        private IEnumerable<IElectricalLoadUl> GetElectricalLoadsIterator(IEnumerable<IReadOnlyDevice> loadDevices)
        {
            foreach (IReadOnlyDevice loadDevice in loadDevices)
            {
                if (!m_ElectricalLoads.ContainsKey(loadDevice.Id) && !TryAddingLoadToLoadListDirectlyFromDevice(loadDevice))
                {
                    continue;
                }

                // A cached entry that is not an ElectricalLoadUlModel gives null here.
                var load = m_ElectricalLoads[loadDevice.Id] as ElectricalLoadUlModel;
                UpdateElectricalLoadFromDevice(load, loadDevice);
                if (load is null)
                {
                    continue;
                }

                load.DisplayName = loadDevice.GetName();
                yield return load;
            }
        }

        /// <summary>
        /// Returns null both when the property yields no object and when deserialization throws a
        /// serialization exception. Any other exception still reaches the caller.
        /// </summary>
        private static SerializableLoadUl ReadSerializableLoadUlFromDevice(IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => device);

            SerializableLoadUl serializableLoad = null;
            try
            {
                serializableLoad = device.GetProperty(Constants.ElectricalLoadPropertyId).DeserializeFromString<SerializableLoadUl>();

                if (serializableLoad is null)
                {
                    return null;
                }

                // The DeviceId stored in the serialized data is replaced by the id of the device
                // it was read from.
                serializableLoad.DeviceId = device.Id;
            }
            catch (Exception e) when (e.IsSerializationException())
            {
                return null;
            }
            return serializableLoad;
        }

        /// <summary>
        /// Adds a load to the cache with a new GUID as its Id, and returns false without adding
        /// anything when the device property yields no load.
        /// </summary>
        private bool TryAddingLoadToLoadListDirectlyFromDevice(IReadOnlyDevice loadDevice)
        {
            var serializableLoad = ReadSerializableLoadUlFromDevice(loadDevice);
            if (serializableLoad is null)
            {
                return false;
            }

            var electricalLoad = new ElectricalLoadUlModel();
            serializableLoad.UpdateElectricalLoad(electricalLoad);

            electricalLoad.DeviceId = loadDevice.Id;
            electricalLoad.Device = loadDevice;
            electricalLoad.Id = Guid.NewGuid().ToString();
            var infeed = m_MainCircuitEnvironmentUl.GetInfeeds(loadDevice.GetGroup()).FirstOrDefault();
            electricalLoad.ElectricalNet = infeed?.ElectricalNet;

            // Add rather than TryAdd, because the only caller calls this method just when the key
            // is not cached yet.
            m_ElectricalLoads.Add(loadDevice.Id, electricalLoad);

            return true;
        }
        #endregion
    }
}
