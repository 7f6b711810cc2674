/*
 * Wraps one load group node and exposes its child devices as typed, cached domain objects: the
 * load cycle, the spindle with load points, the mechanical system and the motion profile. It also
 * reads and writes validation states and results for that group in persistent storage. Each getter
 * filters the group's devices by device type id and takes the first match. It keeps the wrapper it
 * built and rebuilds it only when that first matching device has a different Id. The load-type
 * predicates are built on these getters. Validation data lives under fixed string keys owned by
 * the group node, and paired values are written or removed together in one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.PlugIn.Types
{
    /// <summary>
    /// Instances hold the four cached wrappers, so repeated getter calls return the same object
    /// until the group's matching device changes.
    /// </summary>
    public class LoadGroup : ILoadGroup
    {
        #region Fields

        /// <summary>
        /// Group node whose devices are read and which owns every storage entry written here; Id
        /// and device lookups go through ?. and tolerate a null group.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup _load;

        /// <summary>
        /// Passed unchanged into each wrapper the getters construct.
        /// </summary>
        private readonly IReadOnlyPropertyPersistence _readOnlyPropertyPersistence;
        /// <summary>
        /// Used to resolve IMechanicalSystemsLoader every time a load cycle, spindle or mechanical
        /// system wrapper is rebuilt; the motion profile wrapper does not use it.
        /// </summary>
        private readonly IInstanceProvider _instanceProvider;

        /// <summary>
        /// Shared by the constructed wrappers and by all validation state and result reads and
        /// writes below.
        /// </summary>
        private readonly IPersistentStorage _storage;

        /// <summary>
        /// Cached wrappers: each is replaced when its getter finds a first matching device with
        /// another Id, and it is left as is when the getter finds no device and returns null.
        /// </summary>
        private MechanicalSystem _mechanicalSystem;
        private ILoadCycle _loadCycle;
        private ISpindleWithLoadPoints _spindleWithLoadPoints;
        private MotionProfile _motionProfile;

        #endregion

        #region Constructor

        /// <summary>
        /// Only instanceProvider is null-checked; the other arguments are stored as given.
        /// </summary>
        public LoadGroup(IReadOnlyExtensibleGroup load, IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IPersistentStorage storage, IInstanceProvider instanceProvider)
        {
            _load = load;
            _readOnlyPropertyPersistence = readOnlyPropertyPersistence;
            _instanceProvider = instanceProvider ?? throw new ArgumentNullException(nameof(instanceProvider));
            _storage = storage;
        }
        #endregion

        #region ILoadGroup

        /// <summary>
        /// Yields null when no group node was supplied.
        /// </summary>
        public string Id => _load?.Id;
        public string Name => _load.GetName();

        /// <summary>
        /// Explicit interface members forward to the public getters, so read-only callers receive
        /// the same cached instances.
        /// </summary>
        IReadOnlyLoadCycle IReadOnlyLoadGroup.GetLoadCycle() => GetLoadCycle();

        /// <summary>
        /// Device types that count as a load cycle device. The match is the first device in
        /// GetDevices order whose type is any of these, not the first in array order. Because the
        /// spindle type is listed, a spindle with load points device can also back the load cycle.
        /// </summary>
        private readonly string[] _loadCycleDeviceTypes = {
            LoadCycleDeviceType.GetInstance().DeviceTypeId,
            LoadCycleImportDeviceType.GetInstance().DeviceTypeId,
            ConstantLoadDeviceType.GetInstance().DeviceTypeId,
            LoadCharacteristicDeviceType.GetInstance().DeviceTypeId,
            SpindleWithLoadPointsDeviceType.GetInstance().DeviceTypeId
        };

        /// <summary>
        /// Example: if the devices are [motion profile M1, constant load C1], the filter yields C1.
        /// A cached wrapper with Id C1 is returned unchanged; otherwise a new LoadCycle is built
        /// around C1 and cached.
        /// </summary>
        public ILoadCycle GetLoadCycle()
        {
            var loadCycleDevice = GetLoadContainerDevices(_loadCycleDeviceTypes)?.FirstOrDefault();
            if (loadCycleDevice == null)
            {
                return null;
            }

            // Comparing Ids makes a replaced or reordered device produce a fresh wrapper instead
            // of a stale one.
            if (_loadCycle == null || !_loadCycle.Id.Equals(loadCycleDevice.Id))
            {
                _loadCycle = new LoadCycle(loadCycleDevice, _readOnlyPropertyPersistence, _storage,
                    _instanceProvider.Resolve<Shared.Load.DomainModel.MechanicalSystems.IMechanicalSystemsLoader>());
            }

            return _loadCycle;
        }

        IReadOnlySpindleWithLoadPoints IReadOnlyLoadGroup.GetSpindleWithLoadPoints() => GetSpindleWithLoadPoints();

        /// <summary>
        /// Same lookup-and-cache pattern as GetLoadCycle, restricted to the spindle with load
        /// points device type.
        /// </summary>
        public ISpindleWithLoadPoints GetSpindleWithLoadPoints()
        {
            var spindleWithLoadPointsDevice = GetLoadContainerDevices(SpindleWithLoadPointsDeviceType.GetInstance().DeviceTypeId)?.FirstOrDefault();
            if (spindleWithLoadPointsDevice == null)
            {
                return null;
            }

            if (_spindleWithLoadPoints == null || !_spindleWithLoadPoints.Id.Equals(spindleWithLoadPointsDevice.Id))
            {
                _spindleWithLoadPoints = new SpindleWithLoadPoints(spindleWithLoadPointsDevice, 
                    _readOnlyPropertyPersistence, _storage, _instanceProvider.Resolve<Shared.Load.DomainModel.MechanicalSystems.IMechanicalSystemsLoader>());
            }

            return _spindleWithLoadPoints;
        }

        IReadOnlyMechanicalSystem IReadOnlyLoadGroup.GetMechanicalSystem() => GetMechanicalSystem();

        public IMechanicalSystem GetMechanicalSystem()
        {
            // A mechanical data device is preferred, and the spindle with load points device is
            // only the fallback.
            var mechanicalSystemDevice = GetLoadContainerDevices(MechanicalDataDeviceType.GetInstance().DeviceTypeId)?.FirstOrDefault();

            // when spindle with load point devices are created the older mechanical system devices are migrated to new spindle with load point devices.
            if (mechanicalSystemDevice == null)
            {
                // With this fallback, the mechanical system wrapper and the spindle wrapper can
                // wrap the same device.
                mechanicalSystemDevice = GetLoadContainerDevices(SpindleWithLoadPointsDeviceType.GetInstance().DeviceTypeId)?.FirstOrDefault();
            }

            if (mechanicalSystemDevice == null)
            {
                return null;
            }

            // The cache may hold a wrapper built from either device type; the Id check rebuilds it
            // when the chosen device switches.
            if (_mechanicalSystem == null || !_mechanicalSystem.Id.Equals(mechanicalSystemDevice.Id))
            {
                _mechanicalSystem = new MechanicalSystem(mechanicalSystemDevice, 
                    _readOnlyPropertyPersistence, _storage, _instanceProvider.Resolve<Shared.Load.DomainModel.MechanicalSystems.IMechanicalSystemsLoader>());
            }

            return _mechanicalSystem;
        }

        IReadOnlyMotionProfile IReadOnlyLoadGroup.GetMotionProfile() => GetMotionProfile();

        /// <summary>
        /// Same pattern for the motion profile device; this wrapper is built without the mechanical
        /// systems loader.
        /// </summary>
        public IMotionProfile GetMotionProfile()
        {
            var motionProfileDevice = GetLoadContainerDevices(MotionProfileDeviceType.GetInstance().DeviceTypeId)?.FirstOrDefault();
            if (motionProfileDevice == null)
            {
                return null;
            }

            if (_motionProfile == null || !_motionProfile.Id.Equals(motionProfileDevice.Id))
            {
                _motionProfile = new MotionProfile(motionProfileDevice, _readOnlyPropertyPersistence, _storage);
            }

            return _motionProfile;
        }

        /// <summary>
        /// An empty filter returns every device, and a null group gives an empty sequence. The
        /// result is lazy, so each caller re-enumerates GetDevices on its own call.
        /// </summary>
        private IEnumerable<IReadOnlyDevice> GetLoadContainerDevices(params string[] deviceFilter)
        {
            return (_load?.GetDevices() ?? Enumerable.Empty<IReadOnlyDevice>())
                .Where(d => deviceFilter.Length == 0 || deviceFilter.Contains(d.DeviceType.DeviceTypeId));
        }

        /// <summary>
        /// Null when the group node reports no parent.
        /// </summary>
        public string GetParentId() => _load.GetParent()?.Id;

        /// <summary>
        /// Excludes load characteristic cycles, so this and HasLoadCharacteristicsLoadType are
        /// never both true.
        /// </summary>
        public bool HasLoadCycleLoadType()
        {
            return GetLoadCycle() != null && !HasLoadCharacteristicsLoadType();
        }

        public bool HasMechanicalSystemLoadType()
        {
            return GetMechanicalSystem() != null;
        }

        public bool HasLoadCharacteristicsLoadType()
        {
            // False when there is no load cycle device at all.
            return GetLoadCycle()?.IsLoadCharacteristic() ?? false;
        }

        public bool HasSpindleWithLoadPointsLoadType()
        {
            return GetSpindleWithLoadPoints() != null;
        }

        /// <summary>
        /// True only when a mechanical system definition is found with LinearModel; every other
        /// case resolves to RotaryModel in GetMechanicalSystemModelType.
        /// </summary>
        public bool LoadIsForLinearMotor()
        {
            return GetMechanicalSystemModelType() == ModelType.LinearModel;
        }

        public bool HasElectricalBrakingRampLoadType()
        {
            // Any missing link, such as no load cycle, no data or no load, reads as no brake.
            var hasBrakeOn = GetLoadCycle()?.GetLoadCycleData()?.Load?.HasBrakeOn ?? false;

            ElectricalBrakingRampData electricalBrakingRampData = null;
            // If the restore reports success, the flag is replaced by the stored
            // ElectricalBrakingEnabled value. If the restore succeeds but gives null data, the
            // success flag itself is kept. If there is no motion profile, the result is false.
            var isElectricalBrakingEnabled = GetMotionProfile()?.TryRestoreElectricalBrakingRampData(out electricalBrakingRampData) ?? false;
            if (isElectricalBrakingEnabled && electricalBrakingRampData != null)
            {
                isElectricalBrakingEnabled = electricalBrakingRampData.ElectricalBrakingEnabled;
            }

            // Both operands are already evaluated, so the non-short-circuit | simply yields true
            // when either source indicates braking.
            return hasBrakeOn | isElectricalBrakingEnabled;
        }

        #region methods for other validations

        /// <summary>
        /// Uninitialized is rejected so callers cannot store the value that stands for "not set".
        /// </summary>
        public void SetValidationStateForDiscretization(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            // Stored as an int and read back as ValidationState through the generic TryGetValue.
            _storage.SetValue(_load, "ValidationState_DiscretizedLoad", (int)validationState);        
        }

        public ValidationState GetValidationStateForDiscretization()
        {
            // The TryGetValue result is ignored, so a missing key returns whatever the out
            // variable holds after a failed lookup.
            _storage.TryGetValue(_load, "ValidationState_DiscretizedLoad", out ValidationState validationState);

            return validationState;
        }

        /// <summary>
        /// Removes only the discretization state key.
        /// </summary>
        public void DeleteValidationStateForDiscretization()
        {
            _storage.Remove(_load, "ValidationState_DiscretizedLoad");
        }

        public void SetElectricalBrakeValidationState(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            _storage.SetValue(_load, "ElectricalBrakeValidationState", (int)validationState);        
        }

        /// <summary>
        /// Validates both arguments, skips the write when storage already matches, and otherwise
        /// stores the result and its data in one batch so the two keys change together.
        /// </summary>
        public void SetElectricalBrakeValidationResult(ValidationResult validationResult, ValidateElectricalBrakingRampDataResult validateElectricalBrakingRampDataResult)
        {
            if (validationResult == ValidationResult.__Uninitialized__)
            {
                throw new ArgumentException("Setting an uninitialized validation result is not allowed", nameof(validationResult));
            }

            if (validateElectricalBrakingRampDataResult == null)
            {
                throw new ArgumentNullException(nameof(validateElectricalBrakingRampDataResult));
            }

            // An unchanged result and data cause no storage write.
            if (!IsUpdateNeededForElectricalBrake(validationResult, validateElectricalBrakingRampDataResult))
            {
                return;
            }

            var changes = new List<PersistentStorageChange>() 
            {
                PersistentStorageChange.SetValue(_load, "ElectricalBrakeValidationResult", (int)validationResult),
                PersistentStorageChange.SetValue(_load, "ElectricalBrakeValidationResultForData", validateElectricalBrakingRampDataResult),
            };

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Removes the result and its data together; the separate ElectricalBrakeValidationState
        /// key is left in place.
        /// </summary>
        public void DeleteElectricalBrakeValidationResult()
        {
            var changes = new PersistentStorageChange[]
            {
                PersistentStorageChange.Remove(_load, "ElectricalBrakeValidationResult"),
                PersistentStorageChange.Remove(_load, "ElectricalBrakeValidationResultForData"),
            };

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Null when no data object has been stored.
        /// </summary>
        public ValidateElectricalBrakingRampDataResult GetValidateElectricalBrakeResult()
        {
            if (!_storage.TryGetValue(_load, "ElectricalBrakeValidationResultForData", out ValidateElectricalBrakingRampDataResult validateElectricalBrakingRampDataResult))
            {
                return null;
            }

            return validateElectricalBrakingRampDataResult;
        }

        public ValidationResult GetElectricalBrakeValidationResult()
        {
            _storage.TryGetValue(_load, "ElectricalBrakeValidationResult", out ValidationResult validationResult);

            return validationResult;
        }

        public ValidationState GetElectricalBrakeValidationState()
        {
            _storage.TryGetValue(_load, "ElectricalBrakeValidationState", out ValidationState validationState);

            return validationState;
        }

        /// <summary>
        /// Returns true when the stored result is missing (Uninitialized) or differs. Otherwise it
        /// compares the stored data object by Equals. Example: stored Valid, new Valid, and equal
        /// data give false, so nothing is written.
        /// </summary>
        private bool IsUpdateNeededForElectricalBrake(ValidationResult validationResult, ValidateElectricalBrakingRampDataResult validateElectricalBrakingRampDataResult)
        {
            var loadedValidationResult = GetElectricalBrakeValidationResult();

            if (loadedValidationResult == ValidationResult.__Uninitialized__ || !loadedValidationResult.Equals(validationResult))
            {
                return true;
            }

            var loadedLoadCharacteristicResult = GetValidateElectricalBrakeResult();

            return loadedLoadCharacteristicResult == null || !loadedLoadCharacteristicResult.Equals(validateElectricalBrakingRampDataResult);
        }

        /// <summary>
        /// Reads the stored state first and writes only when it differs, avoiding a redundant
        /// storage change.
        /// </summary>
        public void SetValidationStateForRadialForceData(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            _storage.TryGetValue(_load, "ValidationState_RadialForce", out ValidationState loadedValidationState);

            if (loadedValidationState == validationState)
            {
                return;
            }

            _storage.SetValue(_load, "ValidationState_RadialForce", (int)validationState);
        }

        /// <summary>
        /// The result key is added only when it changed, but the calculated force is always
        /// written. The force key is therefore rewritten on every call.
        /// </summary>
        public void SetValidationResultForRadialForceData(ValidationResult validationResult, double? calculatedRadialForceData)
        {
            if (validationResult == ValidationResult.__Uninitialized__)
            {
                throw new ArgumentException("Setting an uninitialized validation result is not allowed", nameof(validationResult));
            }

            _storage.TryGetValue(_load, "ValidationResult_RadialForce", out ValidationResult loadedValidationResult);

            var changes = new List<PersistentStorageChange>();

            if (loadedValidationResult != validationResult)
            {
                changes.Add(PersistentStorageChange.SetValue(_load, "ValidationResult_RadialForce", (int)validationResult));
            }

            // Null is stored as NaN, because the storage value is a plain double; 12.5 is stored
            // as 12.5, and null becomes NaN.
            var calculatedRadialForceDataValue = calculatedRadialForceData != null ? calculatedRadialForceData.Value : double.NaN;
            changes.Add(PersistentStorageChange.SetValue(_load, "CalculatedRadialForce", calculatedRadialForceDataValue));

            if (changes.Any())
            {
                _storage.MakeBatchChanges(changes);
            }
        }

        /// <summary>
        /// Unlike the electrical brake and load characteristic deletes, this one also removes the
        /// state key.
        /// </summary>
        public void DeleteRadialForceValidationResult()
        {
            var changes = new PersistentStorageChange[]
            {
                PersistentStorageChange.Remove(_load, "ValidationState_RadialForce"),
                PersistentStorageChange.Remove(_load, "ValidationResult_RadialForce"),
                PersistentStorageChange.Remove(_load, "CalculatedRadialForce"),
            };

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// NaN is decoded back to null, so a null force passed to
        /// SetValidationResultForRadialForceData reads back as null, as does a missing key.
        /// </summary>
        public double? GetCalculatedRadialForceData()
        {
            if (_storage.TryGetValue(_load, "CalculatedRadialForce", out double calculatedForce))
            {
                if (double.IsNaN(calculatedForce))
                {
                    return null;
                }
                return calculatedForce;
            }

            return null;
        }

        /// <summary>
        /// The radial force getters return the Uninitialized member explicitly when the key is
        /// missing.
        /// </summary>
        public ValidationResult GetValidationResultForRadialForceData()
        {
            if (_storage.TryGetValue(_load, "ValidationResult_RadialForce", out ValidationResult validationResult))
            {
                return validationResult;
            }

            return ValidationResult.__Uninitialized__;
        }

        public ValidationState GetValidationStateForRadialForceData()
        {
            if (_storage.TryGetValue(_load, "ValidationState_RadialForce", out ValidationState validationState))
            {
                return validationState;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// Uninitialized is refused for the same reason as in the other state setters.
        /// </summary>
        public void SetLoadCharacteristicsValidationState(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            _storage.SetValue(_load, "LoadCharacteristicValidationState", (int)validationState);        
        }

        /// <summary>
        /// Stores the result and validated data together, and additionally stores
        /// LastValidLoadCharacteristic only when the new data is valid.
        /// </summary>
        public void SetLoadCharacteristicsValidationResult(ValidationResult validationResult, ValidateLoadCharacteristicResult loadCharacteristicResult)
        {
            if (validationResult == ValidationResult.__Uninitialized__)
            {
                throw new ArgumentException("Setting an uninitialized validation result is not allowed", nameof(validationResult));
            }

            if (loadCharacteristicResult == null)
            {
                throw new ArgumentNullException(nameof(loadCharacteristicResult));
            }

            if (!IsUpdateNeededForLoadCharacteristics(validationResult, loadCharacteristicResult))
            {
                return;
            }

            var changes = new List<PersistentStorageChange>() 
            {
                PersistentStorageChange.SetValue(_load, "LoadCharacteristicValidationResult", (int)validationResult),
                PersistentStorageChange.SetValue(_load, "ValidatedLoadCharacteristic", loadCharacteristicResult),
            };

            // An invalid result keeps the previously saved last valid entry, so
            // GetLastValidLoadCharacteristicsData still returns older valid data.
            if (loadCharacteristicResult.IsValid)
            {
                changes.Add(PersistentStorageChange.SetValue(_load, "LastValidLoadCharacteristic", loadCharacteristicResult));
            }

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Leaves LastValidLoadCharacteristic and the state key untouched, so the last valid data
        /// outlives this delete.
        /// </summary>
        public void DeleteLoadCharacteristicsValidationResult()
        {
            var changes = new PersistentStorageChange[]
            {
                PersistentStorageChange.Remove(_load, "LoadCharacteristicValidationResult"),
                PersistentStorageChange.Remove(_load, "ValidatedLoadCharacteristic"),
            };

            _storage.MakeBatchChanges(changes);
        }

        public ValidateLoadCharacteristicResult GetValidateLoadCharacteristicsResult()
        {
            if (!_storage.TryGetValue(_load, "ValidatedLoadCharacteristic", out ValidateLoadCharacteristicResult validateLoadCharacteristicResult))
            {
                return null;
            }

            return validateLoadCharacteristicResult;
        }

        /// <summary>
        /// Returns only the LoadCharacteristic part of the last valid stored result, or null when
        /// none was saved.
        /// </summary>
        public LoadCharacteristicData GetLastValidLoadCharacteristicsData()
        {
            if (!_storage.TryGetValue(_load, "LastValidLoadCharacteristic", out ValidateLoadCharacteristicResult lastValidLoadCharacteristicResult))
            {
                return null;
            }

            return lastValidLoadCharacteristicResult?.LoadCharacteristic;
        }

        public ValidationResult GetLoadCharacteristicsValidationResult()
        {
            _storage.TryGetValue(_load, "LoadCharacteristicValidationResult", out ValidationResult validationResult);

            return validationResult;
        }

        public ValidationState GetLoadCharacteristicsValidationState()
        {
            _storage.TryGetValue(_load, "LoadCharacteristicValidationState", out ValidationState validationState);

            return validationState;
        }

        /// <summary>
        /// Same decision as IsUpdateNeededForElectricalBrake, except that a stored result without a
        /// LoadCharacteristic also forces a rewrite.
        /// </summary>
        private bool IsUpdateNeededForLoadCharacteristics(ValidationResult validationResult, ValidateLoadCharacteristicResult loadCharacteristicResult)
        {
            var loadedValidationResult = GetLoadCharacteristicsValidationResult();

            if (loadedValidationResult == ValidationResult.__Uninitialized__ || !loadedValidationResult.Equals(validationResult))
            {
                return true;
            }

            var loadedLoadCharacteristicResult = GetValidateLoadCharacteristicsResult();

            return loadedLoadCharacteristicResult.LoadCharacteristic == null || !loadedLoadCharacteristicResult.Equals(loadCharacteristicResult);
        }

        #endregion

        #endregion

        #region Helper methods

        /// <summary>
        /// Defaults to RotaryModel when there is no mechanical system, the definition cannot be
        /// obtained, or it comes back null.
        /// </summary>
        private ModelType GetMechanicalSystemModelType()
        {
            MechanicalSystemDefinition mechanicalSystem = null;
            if (GetMechanicalSystem()?.TryGetMechanicalSystemDefinition(out mechanicalSystem) == true)
            {
                return mechanicalSystem?.ModelType ?? ModelType.RotaryModel;
            }
            return ModelType.RotaryModel;
        }

        #endregion
    }
}
