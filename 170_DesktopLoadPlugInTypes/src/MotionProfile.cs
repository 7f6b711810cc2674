using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.Infrastructure.Persistence.MotionProfile;
using PersistenceAccessor = Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor;

using ValidateMotionProfileResult =
    Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile.ValidateMotionProfileResult;

namespace Desktop.Load.PlugIn.Types
{
    public class MotionProfile : IMotionProfile
    {
        /// <summary>
        /// Device handle from the host. It serves as the key owner for every Storage entry and as
        /// the target of graph writes.
        /// </summary>
        protected readonly IReadOnlyDevice ReadOnlyMotionProfile;
        protected readonly IPersistentStorage Storage;
        /// <summary>
        /// Read-only view used for all TryRestore lookups. Writes never go through it, only through
        /// commands.
        /// </summary>
        private readonly ReadOnlyMotionProfilePersistence ReadOnlyMotionProfilePersistence;
        /// <summary>
        /// Identifier object built from the device id and passed to every persistence read and
        /// write for this profile.
        /// </summary>
        private readonly SizerMotionProfile SizerMotionProfile;

        #region IReadOnlyNamedIdentifiable

        /// <summary>
        /// Represents the unique id of the MotionProfile.
        /// </summary>
        public string Id => ReadOnlyMotionProfile.Id;

        /// <summary>
        /// Represents the Name of the MotionProfile.
        /// </summary>
        public string Name => ReadOnlyMotionProfile.GetName();

        #endregion

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionProfile"/> class.
        /// </summary>
        /// <param name="motionProfile">The instance of <see cref="IReadOnlyDevice"/> transfered by and used from the GraLog system.</param>
        /// <param name="readOnlyPropertyPersistence">The read-only property persistence accessor of the plugin instance</param>
        /// <param name="storage">The storage accessor of the plugin instance</param>
        public MotionProfile(IReadOnlyDevice motionProfile, Shared.Common.Infrastructure.Commons.Persistence.IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IPersistentStorage storage)
        {
            ReadOnlyMotionProfile = motionProfile ?? throw new ArgumentNullException(nameof(motionProfile));
            Storage = storage ?? throw new ArgumentNullException(nameof(storage));
            // Reads go through the read-only property persistence passed in here, while writes
            // build a fresh persistence per command.
            ReadOnlyMotionProfilePersistence = new ReadOnlyMotionProfilePersistence(readOnlyPropertyPersistence);
            SizerMotionProfile = new SizerMotionProfile(motionProfile.Id);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the selected additional values from the object model.
        /// </summary>
        /// <param name="selectedItem">selected additional values</param>
        /// <returns>True if the list is available</returns>
        public bool TryRestoreAdditionalValuesSelection(out IList<AdditionalOption> selectedItem)
        {
            // A missing stored list gives null and false. An empty stored list gives an empty list
            // and true.
            selectedItem = ReadOnlyMotionProfilePersistence.GetAdditionalOptions(SizerMotionProfile)?.ConvertAll(MotionProfilePersistenceMapper.ToDomain);
            return selectedItem != null;
        }

        /// <summary>
        /// Resolves the stored motion profile from the read-only peristence.
        /// </summary>
        /// <param name="motionProfile">stored motion profile</param>
        /// <returns>True if the profile is available</returns>
        public bool TryRestoreMotionProfile(out Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile)
        {
            var genuineProfile = ReadOnlyMotionProfilePersistence.GetStoredMotionProfile(SizerMotionProfile);

            motionProfile = genuineProfile == null ? null : MotionProfilePersistenceMapper.ToDomain(genuineProfile);

            return motionProfile != null;
        }

        /// <summary>
        /// Gets the last sucessfull validated result for the profile in the device.
        /// </summary>
        /// <param name="validatedResult">last sucessfull validated result for the profile in the device</param>
        /// <returns>True if the profile is available</returns>
        public bool TryGetLastValidResult(out ValidateMotionProfileResult validatedResult)
        {
            // The key matches the one written in SetMotionProfileValidationResult and removed in
            // DeleteMotionProfileValidationResult.
            return Storage.TryGetValue(ReadOnlyMotionProfile, "LastValidMotionProfile", out validatedResult);
        }

        /// <summary>
        /// Resolves the units for the motion profile data from the read-only peristence.
        /// </summary>
        /// <param name="units">units</param>
        /// <returns>True if the units are available</returns>
        public bool TryRestoreUnitsForMotionProfile(out MotionProfileTableUnits units)
        {
            var genuineProfileTableUnits = ReadOnlyMotionProfilePersistence.GetMotionProfileTableUnits(SizerMotionProfile);

            units = genuineProfileTableUnits == null ? null : MotionProfilePersistenceMapper.ToDomain(genuineProfileTableUnits);

            return units != null;
        }

        /// <summary>
        /// Resolves the stored electrical braking ramp data from the read-only peristence.
        /// </summary>
        /// <param name="brakingRampData">Stored electrical braking ramp data</param>
        /// <returns>True if the electrical braking ramp data is available</returns>
        public bool TryRestoreElectricalBrakingRampData(out Shared.Load.DomainModel.MotionProfile.ElectricalBrake.ElectricalBrakingRampData brakingRampData)
        {
            var genuineElectricalBrakingRampData = ReadOnlyMotionProfilePersistence.GetElectricalBrakingRampData(SizerMotionProfile);

            brakingRampData = genuineElectricalBrakingRampData == null ? null : MotionProfilePersistenceMapper.ToDomain(genuineElectricalBrakingRampData);

            return brakingRampData != null;
        }

        /// <summary>
        /// Resolves the units for the braking requirements data from the read-only persistence.
        /// </summary>
        /// <param name="units">units</param>
        /// <returns>True if the units are available</returns>
        public bool TryRestoreBrakingRequirementsUnitsForMotionProfile(out Shared.Load.DomainModel.MotionProfile.ElectricalBrake.MotionProfileBrakingRequirementsUnits units)
        {
            var genuineProfileBrakingRequirementsUnits = ReadOnlyMotionProfilePersistence.GetMotionProfileBrakingRequirementsUnits(SizerMotionProfile);

            units = genuineProfileBrakingRequirementsUnits == null ? null : MotionProfilePersistenceMapper.ToDomain(genuineProfileBrakingRequirementsUnits);

            return units != null;
        }

        /// <summary>
        /// Returns the <see cref="ModelType"/> of the assigned <see cref="MotionProfile"/>.
        /// </summary>
        /// <returns>The <see cref="ModelType"/> of the assigned <see cref="MotionProfile"/>.</returns>
        public ModelType GetAssignedModelType()
        {
            // Throws when no profile is stored, so callers must only use this for profiles already
            // set.
            return TryRestoreMotionProfile(out var motionProfile) ?
                motionProfile.ModelType :
                throw new InvalidOperationException("Couldn't restore Profile type");
        }

        /// <summary>
        /// Gets the motion profile validation state.
        /// </summary>
        /// <returns>The motion profile validation state.</returns>
        public ValidationState GetMotionProfileValidationState()
        {
            // The return value of TryGetValue is ignored, so a missing key yields
            // default(ValidationState).
            Storage.TryGetValue(ReadOnlyMotionProfile, "MotionProfileValidationState", out ValidationState result);
            return result;
        }

        /// <summary>
        /// Gets the motion profile validation result.
        /// </summary>
        /// <returns>The motion profile validation result.</returns>
        public Shared.Common.DomainModel.Commons.Enums.ValidationResult GetMotionProfileValidationResult()
        {
            // Same as above: a missing key yields the enum default.
            Storage.TryGetValue(ReadOnlyMotionProfile, "MotionProfileValidationResult", out Shared.Common.DomainModel.Commons.Enums.ValidationResult result);
            return result;
        }

        /// <summary>
        /// Gets the Validate motion profile result.
        /// </summary>
        /// <returns>The Validate motion profile result.</returns>
        public ValidateMotionProfileResult GetValidateMotionProfileResult()
        {
            // Never returns null. A missing entry yields a new empty result whose Profile is
            // checked in IsUpdateNeeded4MotionProfileValidationResult.
            return Storage.TryGetValue(ReadOnlyMotionProfile, "MotionProfileValidationResultForProfile", out ValidateMotionProfileResult result) ? result : new ValidateMotionProfileResult();
        }

        /// <summary>
        /// Sets a list of additional options and a new <see cref="Shared.Load.DomainModel.MotionProfile.MotionProfile"/> and returns true if there was a change, otherwise false.
        /// </summary>
        /// <param name="motionProfile">MotionProfile</param>
        /// <param name="selectedItems">list of selected Additional Inputs</param>
        /// <returns>True if there has been a change in the graph or persistence, false otherwise.</returns>
        public bool SetMotionProfile(Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile, IList<AdditionalOption> selectedItems)
        {
            bool hasChange = false;
            bool hasAdditionalOptionsChange = false;

            // Both arguments are required. A null for either is reported as "no change" rather
            // than thrown.
            if (motionProfile == null || selectedItems == null)
            {
                return false;
            }

            // Additional options count as changed only if a stored selection exists and its length
            // differs or an element differs at the same index.
            if (TryRestoreAdditionalValuesSelection(out var restoredSelection))
            {
                if (restoredSelection.Count != selectedItems.Count)
                    hasAdditionalOptionsChange = true;
                for (int i = 0; i < restoredSelection?.Count && i < selectedItems.Count; i++)
                {
                    if (!restoredSelection[i].Equals(selectedItems[i]))
                        hasAdditionalOptionsChange = true;
                }
            }

            // If no profile is stored yet, it counts as a change.
            if (TryRestoreMotionProfile(out var restoredMotionProfile))
            {
                if (!restoredMotionProfile.ValueEquals(motionProfile))
                    hasChange = true;
            }
            else
                hasChange = true;

            // No command is created when nothing differs, so no undo step is recorded for a no-op.
            if (!hasChange && !hasAdditionalOptionsChange)
                return false;

            // The write runs as a named SizerCommand, so it goes through the graph accessor and
            // becomes an undoable step.
            new SizerCommand("ID_Command_ChangedMotionProfile",
                graphAccessor =>
                {
                    // Without a writer for this device the command does nothing, even though the
                    // method still returns true.
                    if (graphAccessor.GetWriter(ReadOnlyMotionProfile) == null)
                    {
                        return;
                    }

                    // Each command builds its own persistence chain on the accessor it is given,
                    // so writes go to that command's graph and not to the read-only persistence
                    // held by this instance.
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    // Persist changed motion profile values
                    if (motionProfile != null)
                    {
                        motionProfilePersistence.SetMotionProfile(SizerMotionProfile, MotionProfilePersistenceMapper.ToPersisted(motionProfile));
                    }

                    // An empty selection is never written, so clearing all options leaves the
                    // previously stored options in place.
                    if (selectedItems.Any())
                    {
                        // Persist changed additional values
                        motionProfilePersistence.SetAdditionalOptions(SizerMotionProfile, selectedItems.ToList().ConvertAll(MotionProfilePersistenceMapper.ToPersisted));
                    }
                }).Execute();
            return true;
        }

        /// <summary>
        /// Sets the selected additional options and returns true if there was a change, otherwise false.
        /// </summary>
        /// <param name="selectedItems">selected Additional Inputs</param>
        /// <returns>True if there was a change, otherwise false.</returns>
        public bool SetAdditionalValuesSelection(IList<AdditionalOption> selectedItems)
        {
            bool hasChange = false;

            if (selectedItems == null)
            {
                return false;
            }

            // The change test matches the one in SetMotionProfile. If no selection is stored,
            // a non-empty selection counts as a change.
            if (TryRestoreAdditionalValuesSelection(out var restoredSelection))
            {
                if (restoredSelection.Count != selectedItems.Count)
                    hasChange = true;
                for (int i = 0; i < restoredSelection.Count && i < selectedItems.Count; i++)
                {
                    if (!restoredSelection[i].Equals(selectedItems[i]))
                        hasChange = true;
                }
            }
            else if (selectedItems.Any())
                hasChange = true;

            if (!hasChange)
                return false;

            new SizerCommand("ID_Command_ChangedAdditionalInputSelection",
                graphAccessor =>
                {
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    if (selectedItems.Any())
                    {
                        motionProfilePersistence.SetAdditionalOptions(SizerMotionProfile, selectedItems.ToList().ConvertAll(MotionProfilePersistenceMapper.ToPersisted));
                    }
                }).Execute();
            return true;
        }

        /// <summary>
        /// Sets a new units used by the motion profile and returns true if there was a change, otherwise false.
        /// </summary>
        /// <param name="units">units</param>
        /// <returns>True if there had been a change, otherwise false.</returns>
        public bool SetUnitsForMotionProfile(Shared.Load.DomainModel.MotionProfile.MotionProfileTableUnits units)
        {
            // Equals(object, object) treats two nulls as equal, so passing null when nothing is
            // stored still falls through to the command.
            if (TryRestoreUnitsForMotionProfile(out var restoredUnits)
                && Equals(restoredUnits, units))
            {
                return false;
            }

            new SizerCommand("ID_Command_ChangedMotionProfileUnit",
                graphAccessor =>
                {
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    // A null units value still runs the command and returns true, but nothing is
                    // persisted.
                    if (units != null)
                    {
                        motionProfilePersistence.SetUnits(SizerMotionProfile, MotionProfilePersistenceMapper.ToPersisted(units));
                    }
                }).Execute();
            return true;
        }

        /// <summary>
        /// Sets the motion profile validation state.
        /// </summary>
        /// <param name="validationState">The motion profile validation state.</param>
        public void SetMotionProfileValidationState(ValidationState validationState)
        {
            // Uninitialized is reserved for "nothing stored", which is what
            // GetMotionProfileValidationState yields when the key is missing, so it may not be
            // written explicitly.
            if (validationState == ValidationState.Uninitialized)
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            // Stored as int and read back as ValidationState, so the enum's numeric values must
            // stay stable across saved projects.
            Storage.SetValue(ReadOnlyMotionProfile, "MotionProfileValidationState", (int)validationState);
        }

        /// <summary>
        /// Sets the motion profile validation result.
        /// </summary>
        /// <param name="validationResult">The motion profile validation result.</param>
        /// <param name="validateMotionProfileResult">The motion profile validation result.</param>
        public void SetMotionProfileValidationResult(Shared.Common.DomainModel.Commons.Enums.ValidationResult validationResult, ValidateMotionProfileResult validateMotionProfileResult)
        {
            // Unknown marks "nothing stored" for the getter and the update check, so it is
            // rejected as an input.
            if (validationResult == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown)
                throw new ArgumentException("Setting an uninitialized validation result is not allowed", nameof(validationResult));
            if (validateMotionProfileResult == null)
                throw new ArgumentNullException(nameof(validateMotionProfileResult));

            // Skips the write when the stored result enum and the stored detailed result both
            // match the new ones, so an unchanged validation leaves storage untouched.
            if (!IsUpdateNeeded4MotionProfileValidationResult(validationResult, validateMotionProfileResult))
                return;

            // All keys go in one batch so the summary result, the detailed result and the two
            // flags are stored together rather than one by one.
            var persistentStorageChanges = new List<PersistentStorageChange>()
            {
                Cyravex.Plugin.PersistentStorageChange.SetValue(ReadOnlyMotionProfile, "MotionProfileValidationResult", (int)validationResult),
                Cyravex.Plugin.PersistentStorageChange.SetValue(ReadOnlyMotionProfile, "MotionProfileValidationResultForProfile", validateMotionProfileResult),
                Cyravex.Plugin.PersistentStorageChange.SetValue(ReadOnlyMotionProfile, "IsAntiSlipAccelerationLimitExceeded", validateMotionProfileResult.IsAntiSlipAccelerationLimitExceeded),
                Cyravex.Plugin.PersistentStorageChange.SetValue(ReadOnlyMotionProfile, "AreTheFirstAndLastPointsSpeedIdentical", validateMotionProfileResult.AreTheFirstAndLastPointsSpeedIdentical)
            };

            // LastValidMotionProfile is only replaced by a valid result, so an invalid run keeps
            // the previous valid result readable through TryGetLastValidResult.
            if (validateMotionProfileResult.ProfileIsValid)
            {
                //set as last valid result
                persistentStorageChanges.Add(Cyravex.Plugin.PersistentStorageChange.SetValue(ReadOnlyMotionProfile, "LastValidMotionProfile", validateMotionProfileResult));
            }

            Storage.MakeBatchChanges(persistentStorageChanges);
        }

        /// <summary>
        /// Sets the electrical braking ramp data and returns true if there was a change, otherwise false.
        /// </summary>
        /// <param name="brakingRampData">Stored electrical braking ramp data</param>
        /// <returns>True if there was a change, otherwise false.</returns>
        public bool SetElectricalBrakingRampData(Shared.Load.DomainModel.MotionProfile.ElectricalBrake.ElectricalBrakingRampData brakingRampData)
        {
            if (brakingRampData == null)
            {
                return false;
            }

            // Identical ramp data is not rewritten, which avoids an empty undo step.
            if (TryRestoreElectricalBrakingRampData(out var restoredBrakingRampData)
                && brakingRampData.Equals(restoredBrakingRampData))
            {
                return false;
            }

            // Check if the profile is assigned in the current project
            if (!TryRestoreMotionProfile(out var motionProfile) || motionProfile == null)
            {
                return false;
            }

            new SizerCommand("ID_Command_ChangedElectricalBrakingRampData",
                graphAccessor =>
                {
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    if (brakingRampData != null)
                    {
                        motionProfilePersistence.SetElectricalBrakingRampData(SizerMotionProfile, MotionProfilePersistenceMapper.ToPersisted(brakingRampData));
                    }
                }).Execute();
            return true;
        }

        /// <summary>
        /// Deletes the stored electrical braking ramp data.
        /// </summary>
        public void DeleteElectricalBrakingRampData()
        {
            // Always issues a command, even when no ramp data is stored. It uses the same command
            // id as SetElectricalBrakingRampData.
            new SizerCommand("ID_Command_ChangedElectricalBrakingRampData",
                graphAccessor =>
                {
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    motionProfilePersistence.DeleteElectricalBrakingRampData(SizerMotionProfile);
                }).Execute();
        }

        /// <summary>
        /// Sets a new units used by the braking requirements data and returns true if there was a change, otherwise false.
        /// </summary>
        /// <param name="units">units</param>
        /// <returns>True if there had been a change, otherwise false.</returns>
        public bool SetBrakingRequirementsUnitsForMotionProfile(Shared.Load.DomainModel.MotionProfile.ElectricalBrake.MotionProfileBrakingRequirementsUnits units)
        {
            // Same null and equality rules as SetUnitsForMotionProfile, applied to the braking
            // requirements units.
            if (TryRestoreBrakingRequirementsUnitsForMotionProfile(out var restoredUnits)
                && Equals(restoredUnits, units))
            {
                return false;
            }

            new SizerCommand("ID_Command_ChangedMotionProfileBrakingRequirementsUnits",
                graphAccessor =>
                {
                    IPropertyPersistence tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                    var persistenceAccessor = new PersistenceAccessor();
                    persistenceAccessor.Set(tstPropertyPersistence);

                    var motionProfilePersistence = new MotionProfilePersistence(persistenceAccessor);

                    if (units != null)
                    {
                        motionProfilePersistence.SetMotionProfileBrakingEnvironmentsUnits(SizerMotionProfile, MotionProfilePersistenceMapper.ToPersisted(units));
                    }
                }).Execute();
            return true;
        }

        /// <summary>
        /// Deletes the motionProfile validation results in the plugin's storage.
        /// </summary>
        public void DeleteMotionProfileValidationResult()
        {
            // LastValidMotionProfile is removed along with the current results, so after this call
            // TryGetLastValidResult returns false.
            List<PersistentStorageChange> persistentStorageChanges = new List<PersistentStorageChange>()
            {
                PersistentStorageChange.Remove(ReadOnlyMotionProfile, "MotionProfileValidationResult"),
                PersistentStorageChange.Remove(ReadOnlyMotionProfile, "MotionProfileValidationResultForProfile"),
                PersistentStorageChange.Remove(ReadOnlyMotionProfile, "IsAntiSlipAccelerationLimitExceeded"),
                PersistentStorageChange.Remove(ReadOnlyMotionProfile, "AreTheFirstAndLastPointsSpeedIdentical"),
                PersistentStorageChange.Remove(ReadOnlyMotionProfile, "LastValidMotionProfile")
            };
            Storage.MakeBatchChanges(persistentStorageChanges);
        }

        /// <summary>
        /// Deletes the motion profile validation state in the plugin's storage.
        /// </summary>
        public void DeleteMotionProfileValidationState()
        {
            // After removal, GetMotionProfileValidationState falls back to the default value of
            // ValidationState.
            Storage.Remove(ReadOnlyMotionProfile, "MotionProfileValidationState");
        }
        
        
        /// <summary>
        /// Keeps the brake acknowledge flag in line with the profile: it is set while any movement
        /// pauses with braking and removed once none does. A null profile leaves the flag
        /// unchanged.
        /// </summary>
        public void TriggerBrakeHintMessageInStorage(Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile)
        {
            if (motionProfile == null)
            {
                return;
            }
            // Setting true again is harmless. Removal is guarded by HasValue so a missing key is
            // not removed.
            if (motionProfile.Movements.Any(x => x.PauseType == PauseType.Holding))
            {
                Storage.SetValue(ReadOnlyMotionProfile, "MotionProfileAcknowledgeFlag4Brake", true);
            }
            else if(Storage.HasValue(ReadOnlyMotionProfile, "MotionProfileAcknowledgeFlag4Brake") )
            {
                Storage.Remove(ReadOnlyMotionProfile, "MotionProfileAcknowledgeFlag4Brake");
            }
        }

        private bool IsUpdateNeeded4MotionProfileValidationResult(Shared.Common.DomainModel.Commons.Enums.ValidationResult validationResult,
            ValidateMotionProfileResult validateMotionProfileResult)
        {
            // If the validation result is different from the current one, or the validate motion profile result is not available, an update is needed
            var currentValidationResult = GetMotionProfileValidationResult();
            // Unknown is what GetMotionProfileValidationResult returns when nothing is stored,
            // so a first call always counts as needing an update.
            if (currentValidationResult == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown 
                || !validationResult.Equals(currentValidationResult))
            {
                return true;
            }

            // Compare the complex validate motion profile results 
            var currentValidateMotionProfileResult = GetValidateMotionProfileResult();
            // A stored detailed result with no Profile is treated as absent.
            // GetValidateMotionProfileResult returns a fresh empty instance when the key is
            // missing, and that case lands here.
            if (currentValidateMotionProfileResult.Profile == null 
                || !currentValidateMotionProfileResult.Equals(validateMotionProfileResult))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
