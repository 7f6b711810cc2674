/*
 * Defines the load module's adapter rules, which turn stored validation outcomes and graph
 * contents into status results on sizer devices. The storage-triggered rules fire when a watched
 * validation-state property changes for a business object. They then read that state and a
 * companion result from persistent storage, and report either Pending or a mapped result through
 * the status calculation service. An Uninitialized state produces no report. The graph-triggered
 * gear rule reacts to created devices and gear value changes: it rebuilds each affected device's
 * transmission from persisted gear data and flags invalid parameter values. The empty-profile rule
 * only checks how many movements a stored motion profile holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Load.ApplicationServices.MotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.Infrastructure.Interfaces.Persistence;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.Infrastructure.Persistence;
using Shared.Load.Infrastructure.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.PropertySetters;
using TypeGuids = Shared.Base.GuidPool.Guids4Plugin;


namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    /// <summary>
    /// Warns when a persisted motion profile holds at most one movement. It inherits triggering
    /// from GraphTriggeredRuleBase and supplies only its identifiers, its messages and the check on
    /// the stored value.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public sealed class EmptyMotionProfileWarningRule :
        GraphTriggeredRuleBase<PersistedMotionProfile>
    {
        public override string ActualPropertyName => "MotionProfile";

        public override Guid RuleId =>
            Guid.Parse("6c3a48cf-66f1-11e7-9598-0800200c9a66");



        public override Guid ActualDeviceTypeId => MotionProfileDeviceType.SizerDeviceTypeId;

        /// <summary>
        /// DebugMessage is plain text, while Message is a resource key; StoredValueCheck returns
        /// only Message.
        /// </summary>
        protected override string DebugMessage => "Motion Profile cannot be restored from storage.";
        protected override string Message => "ID_Validation_EmptyMotionProfile";

        /// <summary>
        /// Returns a pair of message and result type: an empty message with Ok, or the Message key
        /// with Warning. No other combination is produced.
        /// </summary>
        public override Tuple<string, CalculationResultType> StoredValueCheck(
            PersistedMotionProfile readonlyDevice)
        {
            // The lifted comparison decides the case. A null device or null Movements makes Count
            // null, and null <= 1 is false, so the negation is true and the result is Ok. A count
            // of 0 or 1 gives true, negated false, so Warning. A count of 3 gives false, negated
            // true, so Ok.
            if (!(readonlyDevice?.Movements?.Count <= 1))
            {
                return
                    new Tuple<string, CalculationResultType>(string.Empty,
                                                             CalculationResultType.Ok);
            }

            return
                new Tuple<string, CalculationResultType>(Message,
                                                         CalculationResultType.Warning);
        }
    }

    /// <summary>
    /// Reports the backend validation of a load container on the load characteristic or
    /// spindle-with-load-points device inside it. It is driven by changes to the stored validation
    /// state of the container.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class ErrorInvalidLoadCharacteristic :
        IStorageTriggeredRule
    {
        public string Name => GetType().Name;

        public Guid RuleId => Guid.Parse("6c3a6fda-66f1-11e7-9598-0800200c9a66");

        private string ErrorMessage => "ID_LoadCharacteristic_Invalid_Error";

        /// <summary>
        /// Builds a new array on each access, naming the two device types and the load container
        /// group type this rule concerns.
        /// </summary>
        public Guid[] DeviceorGroupTypeGuid =>
            new[]
            {
                LoadCharacteristicDeviceType.SizerDeviceTypeId, SpindleWithLoadPointsDeviceType.SizerDeviceTypeId,
                TypeGuids.LoadContainerGroupTypeId
            };

        public ExtensibleGroupType ExtGroupType => null;


        /// <summary>
        /// The single entry is both the property that When and Then watch and the key that
        /// GetValidationState reads through index 0. Reordering or extending this list changes
        /// which value is read.
        /// </summary>
        public IReadOnlyList<string> RelevantStoragePropertyNames => new[]
                                                                     {
                                                                         "LoadCharacteristicValidationState",
                                                                     };

        /// <summary>
        /// Reads the stored state as an int and casts it to ValidationState. With no stored value
        /// it returns Uninitialized, which Then treats as nothing to report. The cast does not
        /// check that the int names a defined member.
        /// </summary>
        private ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames[0],
                                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// A null change set means a full evaluation and always fires. Otherwise the rule fires
        /// only if at least one business object had its validation-state property changed.
        /// </summary>
        public bool When(IEnumerable<PersistentStorageChange> changeSet)
        {
            if (changeSet == null)
            {
                return true;
            }

            return StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, RelevantStoragePropertyNames).Any();
        }

        /// <summary>
        /// Returns without doing anything if any argument is null. A null change set therefore
        /// makes When return true but never reaches the loop here.
        /// </summary>
        public void Then(IStatusCalculationService statusCalculationService,
                         IPersistentStorage storage,
                         IReadOnlyGraph graph,
                         IEnumerable<PersistentStorageChange> changeSet)
        {
            if (statusCalculationService == null ||
                storage == null ||
                graph == null ||
                changeSet == null)
            {
                return;
            }

            // Each relevant business object id is looked up as an extensible group, the load
            // container. The result is attached to a device inside that group, not to the group
            // itself.
            foreach (var businessObjectId in StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet,
                                                                                              RelevantStoragePropertyNames))
            {
                if (string.IsNullOrEmpty(businessObjectId))
                {
                    continue;
                }

                IReadOnlyExtensibleGroup loadContainerComponent = graph.GetExtensibleGroup(businessObjectId);
                // Takes the first device in the group whose type is load characteristic or
                // spindle-with-load-points. A missing group, or a group with no such device,
                // leaves parentDeviceId null and the object is skipped.
                var parentDeviceId = loadContainerComponent?.GetDevices().FirstOrDefault(device =>
                                                      device.DeviceType.DeviceTypeId ==
                                                      LoadCharacteristicDeviceType.GetInstance()
                                                                                  .DeviceTypeId
                                                      || device.DeviceType.DeviceTypeId ==
                                                      SpindleWithLoadPointsDeviceType.GetInstance()
                                                                                     .DeviceTypeId)?.Id;

                if (parentDeviceId == null)
                {
                    continue;
                }

                // Pending only marks the device as pending for this rule and moves on.
                // Uninitialized means no state is stored, so nothing is set for that object.
                var loadCharacteristicValidationState = GetValidationState(storage, businessObjectId);
                if (loadCharacteristicValidationState == ValidationState.Pending)
                {
                    statusCalculationService.SetPending(parentDeviceId, RuleId);
                    continue;
                }

                if (loadCharacteristicValidationState == ValidationState.Uninitialized)
                {
                    continue;
                }

                // Reached only for states other than Pending and Uninitialized. The stored result
                // is used only when the state is Valid.
                storage.TryGetValue(businessObjectId,
                                    "LoadCharacteristicValidationResult",
                                    out ValidationResult validationResult);

                TstCalculationResult result =
                    CreateTstCalculationResult(loadCharacteristicValidationState, validationResult);

                statusCalculationService.UpdateResult(parentDeviceId, RuleId, result);
            }
        }

        /// <summary>
        /// Any state other than Valid that gets here gives Unknown with the invalid-motion-profile
        /// message key. Valid maps the stored result, and only Error receives the ErrorMessage key.
        /// The status message is empty in every case.
        /// </summary>
        private TstCalculationResult CreateTstCalculationResult(ValidationState validationState,
                                                                ValidationResult validationResult)
        {
            string statusMessage = string.Empty;
            var resultMessage = string.Empty;
            CalculationResultType currentCalculationResultType;

            if (validationState != ValidationState.Valid)
            {
                resultMessage = "ID_Validation_InvalidMotionProfileMessage";
                currentCalculationResultType = CalculationResultType.Unknown;

                return new TstCalculationResult(statusMessage, resultMessage, currentCalculationResultType);
            }

            currentCalculationResultType = GetTstCalculationResultTypeForValidationResult(validationResult);

            if (currentCalculationResultType == CalculationResultType.Error)
            {
                resultMessage = ErrorMessage;
            }

            return new TstCalculationResult(statusMessage, resultMessage, currentCalculationResultType);
        }

        /// <summary>
        ///     Returns the matching TST calculation result type for the given validation result from backend validation.
        /// </summary>
        private static CalculationResultType GetTstCalculationResultTypeForValidationResult(
            ValidationResult validationResult)
        {
            // Maps Ok, Warning and Error one to one. Any other value, such as an uninitialized
            // result, throws ArgumentException, which is why CreateTstCalculationResult calls this
            // only after confirming a Valid state.
            switch (validationResult)
            {
                case ValidationResult.Ok:
                    return CalculationResultType.Ok;
                case ValidationResult.Warning:
                    return CalculationResultType.Warning;
                case ValidationResult.Error:
                    return CalculationResultType.Error;
                default:
                    throw new ArgumentException("Cannot retrieve a TST calculation result from an uninitialied validation result",
                                                nameof(validationResult));
            }
        }
    }

    /// <summary>
    /// Reports the free mechanical system validation on load cycle import devices. Triggering and
    /// the state and result handling come from ValidationTriggeredRuleBase; this type supplies the
    /// storage keys, the state read and how the result is built.
    /// </summary>
    public class ErrorInvalidLoadCycleImportRule :
        ValidationTriggeredRuleBase
    {
        public override Guid RuleId => Guid.Parse("6c3a6fd2-66f1-11e7-9598-0800200c9a66");

        public override Guid[] DeviceorGroupTypeGuid => new[] { LoadCycleImportDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override string Name => GetType().Name;
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "FreeMechanicalSystemValidationState" };

        /// <summary>
        /// Passes the label "Discretize load" as the first argument and the message key as the
        /// second. A non-Valid state yields Unknown with the discretized-curve key.
        /// </summary>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                           string businessObjectId,
                                                                           ValidationState validationState)
        {
            const string topicNodeLabel = "Discretize load";
            const string discretizedCurveResultMessage = "ID_Discretized_Curve_Error";
            var statusMessage = "";
            CalculationResultType currentCalculationResultType;

            if (validationState != ValidationState.Valid)
            {
                statusMessage = discretizedCurveResultMessage;
                currentCalculationResultType = CalculationResultType.Unknown;

                return new TstCalculationResult(topicNodeLabel, statusMessage, currentCalculationResultType);
            }

            ValidationResult validationResult = ValidationResult.__Uninitialized__;
            var onlyResult = 0;
            // With a Valid state, the stored result int is cast to ValidationResult. If nothing is
            // stored, the value stays __Uninitialized__ and is handed as is to the inherited
            // mapping.
            if (storage.TryGetValue(businessObjectId,
                                    "FreeMechanicalSystemValidationResult",
                                    out onlyResult))
            {
                validationResult = (ValidationResult)onlyResult;
            }

            currentCalculationResultType = GetTstCalculationResultTypeForValidationResult(validationResult);

            // Only Error sets the message key, so Ok and Warning carry an empty message next to
            // the label.
            if (currentCalculationResultType == CalculationResultType.Error)
            {
                statusMessage = discretizedCurveResultMessage;
            }

            return new TstCalculationResult(topicNodeLabel, statusMessage, currentCalculationResultType);
        }

        /// <summary>
        /// Reads the state from the first watched property name and casts it, falling back to
        /// Uninitialized when nothing is stored.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames.FirstOrDefault(),
                                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }
    }

    /// <summary>
    /// Follows the import rule's logic with the same storage keys, label and message key, but is
    /// bound to load cycle devices and uses its own RuleId.
    /// </summary>
    public class ErrorInvalidLoadCycleRule :
        ValidationTriggeredRuleBase
    {
        public override Guid RuleId => Guid.Parse("EDBC6779-AFB0-4561-8E1E-C9F867AF7096");

        public override Guid[] DeviceorGroupTypeGuid => new[] { LoadCycleDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override string Name => GetType().Name;
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "FreeMechanicalSystemValidationState" };

        /// <summary>
        /// Mirrors the import rule step by step. Unknown with the message key for non-Valid states,
        /// otherwise the mapped stored result, with the key set only on Error.
        /// </summary>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                           string businessObjectId,
                                                                           ValidationState validationState)
        {
            const string topicNodeLabel = "Discretize load";
            const string discretizedCurveResultMessage = "ID_Discretized_Curve_Error";
            var statusMessage = "";
            CalculationResultType currentCalculationResultType;

            if (validationState != ValidationState.Valid)
            {
                statusMessage = discretizedCurveResultMessage;
                currentCalculationResultType = CalculationResultType.Unknown;

                return new TstCalculationResult(topicNodeLabel, statusMessage, currentCalculationResultType);
            }

            ValidationResult validationResult = ValidationResult.__Uninitialized__;
            var onlyResult = 0;
            if (storage.TryGetValue(businessObjectId,
                                    "FreeMechanicalSystemValidationResult",
                                    out onlyResult))
            {
                validationResult = (ValidationResult)onlyResult;
            }

            currentCalculationResultType = GetTstCalculationResultTypeForValidationResult(validationResult);

            if (currentCalculationResultType == CalculationResultType.Error)
            {
                statusMessage = discretizedCurveResultMessage;
            }

            return new TstCalculationResult(topicNodeLabel, statusMessage, currentCalculationResultType);
        }

        /// <summary>
        /// Same int-to-ValidationState read as the import rule, with Uninitialized when no value is
        /// stored.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames.FirstOrDefault(),
                                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }
    }

    /// <summary>
    /// Warns on the motion profile device of a load container when the stored electrical brake ramp
    /// check reports that the anti-slip acceleration limit was exceeded.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class ElectricalBrakeAntiSlipLimitWarning :
        IStorageTriggeredRule
    {
        public string Name => GetType().Name;
        /// <summary>
        /// Builds a new array on each access, naming the motion profile device type and the load
        /// container group type.
        /// </summary>
        public Guid[] DeviceorGroupTypeGuid =>
            new[]
            {
                MotionProfileDeviceType.SizerDeviceTypeId, TypeGuids.LoadContainerGroupTypeId
            };

        public ExtensibleGroupType ExtGroupType => null;


        public Guid RuleId => Guid.Parse("6C3BA858-66F1-11E7-9598-0800200C9A66");


        public IReadOnlyList<string> RelevantStoragePropertyNames => new[]
                                                                     {
                                                                         "ElectricalBrakeValidationState"
                                                                     };

        /// <summary>
        /// Fires for a null change set, or when any business object's electrical brake validation
        /// state changed.
        /// </summary>
        public bool When(IEnumerable<PersistentStorageChange> changeSet)
        {
            if (changeSet == null)
            {
                return true;
            }

            return StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, RelevantStoragePropertyNames).Any();
        }

        public void Then(IStatusCalculationService statusCalculationService,
                         IPersistentStorage storage,
                         IReadOnlyGraph graph,
                         IEnumerable<PersistentStorageChange> changeSet)
        {
            // Any null argument ends the call with no results set.
            if (statusCalculationService == null ||
                storage == null ||
                graph == null ||
                changeSet == null)
            {
                return;
            }

            foreach (var businessObjectId in StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet,
                                                                                              RelevantStoragePropertyNames))
            {
                if (string.IsNullOrEmpty(businessObjectId))
                {
                    continue;
                }

                IReadOnlyExtensibleGroup loadContainerComponent = graph.GetExtensibleGroup(businessObjectId);
                // Only a motion profile device in the group receives the result; groups without
                // one are skipped.
                var parentDeviceId = loadContainerComponent?.GetDevices().FirstOrDefault(device =>
                                                      device.DeviceType.DeviceTypeId ==
                                                      MotionProfileDeviceType.GetInstance()
                                                                             .DeviceTypeId)?.Id;

                if (parentDeviceId == null)
                {
                    continue;
                }

                // Same gating as the load characteristic rule. Pending sets the pending flag and
                // stops, and Uninitialized is skipped without any update.
                ValidationState electricalBrakeValidationState = GetValidationState(storage, businessObjectId);
                if (electricalBrakeValidationState == ValidationState.Pending)
                {
                    statusCalculationService.SetPending(parentDeviceId, RuleId);
                    continue;
                }

                if (electricalBrakeValidationState == ValidationState.Uninitialized)
                {
                    continue;
                }

                // Unlike the other storage rules, the companion value is a whole ramp-check result
                // object read from its own key, not an enum.
                storage.TryGetValue(businessObjectId,
                                    "ElectricalBrakeValidationResultForData",
                                    out ValidateElectricalBrakingRampDataResult
                                        validateElectricalBrakeResult);

                TstCalculationResult result = CreateTstCalculationResult(electricalBrakeValidationState,
                                                                         validateElectricalBrakeResult);

                statusCalculationService.UpdateResult(parentDeviceId, RuleId, result);
            }
        }

        private ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames[0],
                                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// Starts from Ok with empty messages. Warning needs both a Valid state and a non-null
        /// result whose limit flag is true. Any other state, a missing result or a false flag
        /// reports Ok, so this rule only ever produces Ok or Warning.
        /// </summary>
        private TstCalculationResult CreateTstCalculationResult(ValidationState validationState,
                                                                ValidateElectricalBrakingRampDataResult
                                                                    validateElectricalBrakeResult)
        {
            var statusMessage = string.Empty;
            var resultMessage = string.Empty;
            CalculationResultType currentCalculationResultType = CalculationResultType.Ok;

            if (validationState == ValidationState.Valid && validateElectricalBrakeResult?.IsAntiSlipAccelerationLimitExceeded == true)
            {
                resultMessage = "ID_AntiSlip_Brake_Warning";
                currentCalculationResultType = CalculationResultType.Warning;
            }

            return new TstCalculationResult(statusMessage, resultMessage, currentCalculationResultType);
        }
    }

    /// <summary>
    /// Sets an error on mechanical system, load cycle, load cycle import and constant load devices
    /// when any entered gear parameter value is marked invalid.
    /// </summary>
    public class ErrorInvalidGearRule :
        IGraphTriggeredRule
    {
        public string Name => GetType().Name;

        public Guid RuleId => Guid.Parse("6c3a48cd-66f1-11e7-9598-0800200c9a66");

        private string ErrorMessage => "ID_Transmission_Invalid_Values";

        /// <summary>
        /// A null change set means a full evaluation and fires. Otherwise the rule fires on any
        /// created device of those types, or on a change to their "MechGearValues" property.
        /// Changes to other properties are ignored.
        /// </summary>
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return true;
            }

            bool containsNewMechanicDevice = changeSet.CreatedDevices.Any(change => IsDeviceAnyMechanic(change));
            bool containsChangedMechanicDevice = changeSet.DeviceChanges.Any(change => IsDeviceAnyMechanic(change.Device) && change.PropertyName == "MechGearValues");
            return containsNewMechanicDevice || (containsChangedMechanicDevice == true);
        }

        public void Then(IStatusCalculationService statusCalculationService,
                         IReadOnlyGraph graph,
                         GraphChangeSet changeSet)
        {
            // A set, so a device that appears both as created and as changed in one change set is
            // processed once, as far as the devices compare equal.
            ISet<IReadOnlyDevice> mechanicDevices = new HashSet<IReadOnlyDevice>();
            if (changeSet == null)
            {
                // look for all mechanic devices in graph if no changes are passed.
                IEnumerable<IReadOnlyDevice> devices = graph.GetDevices();
                foreach (IReadOnlyDevice device in devices)
                {
                    if (IsDeviceAnyMechanic(device))
                    {
                        mechanicDevices.Add(device);
                    }
                }
            }
            else
            {
                // collect mechanic devices which have been created.
                foreach (IReadOnlyDevice device in changeSet.CreatedDevices)
                {
                    if (IsDeviceAnyMechanic(device))
                    {
                        mechanicDevices.Add(device);
                    }
                }

                // collect mechanic devices which gear unit values have been changed.
                foreach (DeviceChange change in changeSet.DeviceChanges)
                {

                    if (IsDeviceAnyMechanic(change.Device) && change.PropertyName == "MechGearValues")
                    {
                        mechanicDevices.Add(change.Device);
                    }
                }
            }

            // One persistence reader over the graph's properties is shared by every device in the
            // loop.
            ReadOnlyMechanicalSystemPersistence mechanicalSystemPersistence = new ReadOnlyMechanicalSystemPersistence(new TstReadOnlyPropertyPersistence(graph));

            foreach(IReadOnlyDevice mechanicalSystem in mechanicDevices)
            {
                var parentDeviceId = mechanicalSystem.Id;
                var resultMessage = string.Empty;
                var statusMessage = string.Empty;
                var currentCalculationResultType = CalculationResultType.Ok;
                // The identity wraps the device id and is used to read the gear values and user
                // units stored for that device.
                SizerMechanicalSystem mechanicalSystemIdentity = new SizerMechanicalSystem(mechanicalSystem.Id);
                List<PersistedProjectGearParameterValues> persistedGrabValues =  mechanicalSystemPersistence.GetGearValues(mechanicalSystemIdentity); 
                // ConvertAll maps each persisted entry to its domain type. A null list from
                // persistence stays null through the ?. operator and is passed on as null.
                List<Shared.Load.DomainModel.MechanicalSystems.Project.ProjectGearParameterValues> grabValues = persistedGrabValues?.ConvertAll(x => (LoadPersistenceMapper.ToDomain(x)));
                List<PersistedProjectGearUnit> persistedGrabUserUnits = mechanicalSystemPersistence.GetGearUserUnits(mechanicalSystemIdentity);
                List<Shared.Load.DomainModel.MechanicalSystems.Project.ProjectGearUnit> grabUserUnits = persistedGrabUserUnits?.ConvertAll(x => (LoadPersistenceMapper.ToDomain(x)));
                // Combines values and units into a transmission. ValidateGearParameterValues
                // leaves the result Ok when the transmission or its Elements is null.
                Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission transmission = GearPropertySetter.GetTransmission(grabValues, grabUserUnits);
                resultMessage = ValidateGearParameterValues(transmission, resultMessage, ref currentCalculationResultType);
                // Every collected device receives a result, which is Ok with empty messages when
                // no entered value is invalid.
                statusCalculationService.UpdateResult(parentDeviceId, RuleId, new TstCalculationResult(statusMessage, resultMessage, currentCalculationResultType));
            }
        }

        /// <summary>
        /// Validate gear unit parameters of inserted transmission.
        /// </summary>
        private string ValidateGearParameterValues(Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission transmission, string message, ref CalculationResultType resultType)
        {
            if (transmission?.Elements != null)
            {
                foreach (Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.ITransmissionElement element in transmission.Elements)
                {
                    foreach (Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.TransmissionElementParameterValue entry in element.ParameterEntries)
                    {
                        // Entries without a value are skipped, so only values that were actually
                        // entered can fail.
                        if (entry.Value.HasValue && !entry.IsValid)
                        {
                            message = ErrorMessage;
                            resultType = CalculationResultType.Error;
                            // break leaves only the current element's entry loop. Later elements
                            // are still scanned, but they can only set the same message and Error
                            // again.
                            break;
                        }
                    }
                }
            }

            // Returns the incoming message unchanged when no entry fails; the caller passes an
            // empty string.
            return message;
        }

        /// <summary>
        /// Compares the device's type id string with Guid.ToString(), which gives the lowercase
        /// hyphenated form. String equality is ordinal and case-sensitive, so an id stored in
        /// another format would not match.
        /// </summary>
        private static bool IsDeviceAnyMechanic(IReadOnlyDevice device)
        {
            return device.DeviceType.DeviceTypeId == TypeGuids.MechanicalSystemDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == TypeGuids.LoadCycleDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == TypeGuids.LoadCycleImportDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == TypeGuids.ConstantLoadDeviceTypeId.ToString();
        }
    }
}
