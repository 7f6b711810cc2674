/*
 * Records the results of motor sizing checks on a motor and sets two selection options. The
 * overload-changeable and optimal-gear-ratio setters first read the current values. They then run
 * a named SizerCommand whose callback writes through a MotorPersistence built on the callback's
 * graph accessor, and it writes only the values that differ. The four SetValidationResults
 * overloads cover motor only, motor with gearbox, motor with gearbox and adapter, and an
 * inverter-based case. Each passes its values to InternalSetValidationResults, with null in the
 * slots it has no data for. Linear motor results take a separate path: a change check, then one
 * batch of storage changes on ReadOnlyMotor, which DeleteLinearMotorValidationResult reverses key
 * for key.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;

namespace Desktop.Motor.PlugIn.Types
{
    public partial class Motor : IMotor, IReadOnlyMotor, IExpanderStateStoreDevice, IExpanderStateStoreReadOnlyDevice, IEquipmentInfoProvider
    {
        #region Valdiation Results

        /// <summary>
        /// Updates two related settings in one command: the overload-changeable flag and the load
        /// factors for simple selection. Each is written only if it differs from what is stored
        /// now.
        /// </summary>
        public void SetOverloadChangeable(bool state, LoadFactorsForSimpleSelection loadFactors)
        {
            // The current values are read before the command is built and captured by the
            // callback, so the comparison uses the state at the moment of the call.
            var currentOverloadChangeable = GetOverloadChangeable();
            var currentLoadFactors = GetLoadFactorsForSimpleSelection();
            // The first argument is the command's identifier string. The lambda is the work the
            // command runs, and it receives the graph accessor that all writes in it must use.
            new SizerCommand(
                "ID_Command_ChangedOverloadChangeable",
                graphAccessor =>
                {
                    // The persistence is built from the accessor passed to this callback, not from
                    // the motor's own storage, so the writes go through the command.
                    var persistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
                    // A null current value means the flag has never been stored, so the first call
                    // always writes it. For example, stored null with state false writes false,
                    // while stored true with state true writes nothing.
                    if (currentOverloadChangeable == null || currentOverloadChangeable.Value != state)
                    {
                        persistence.SetOverloadChangeable(SizerMotor, state);
                    }

                    // The load factors are compared with Equals on their own type, and the write
                    // helper takes the same graph accessor, so both updates run under one command.
                    if (!currentLoadFactors.Equals(loadFactors))
                    {
                        SetLoadFactorsForSimpleSelectionInTransaction(graphAccessor, loadFactors);
                    }
                }).Execute();
        }

        /// <summary>
        /// Stores the optimal-gear-ratio-only flag through a command, using the same
        /// read-compare-write pattern as SetOverloadChangeable but for a single value.
        /// </summary>
        public void SetOptimalGearRatioOnly(bool state)
        {
            var currentOptimalGearRatioOnly = GetOptimalGearRatioOnly();
            new SizerCommand(
                "ID_Command_SetOptimalGearRatioOnly",
                graphAccessor =>
                {
                    var persistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
                    // If the value is unset (null), it is written. If it is already equal to
                    // state, the command runs but changes nothing.
                    if (currentOptimalGearRatioOnly == null || currentOptimalGearRatioOnly.Value != state)
                    {
                        persistence.SetOptimalGearRatioOnly(SizerMotor, state);
                    }
                }).Execute();
        }

        /// <summary>
        /// This motor-only variant has no gearbox, adapter or inverter data. The thermal-behaviour
        /// hint is passed as false.
        /// </summary>
        public void SetValidationResults(
           MotorCurrentsForLoads motorCurrentsForLoads,
            double? sumOfMotorInertia,
            double? requiredOutputFrequency,
            MotorDimensioningStatusConstraints dimensioningStatusConstraints,
            MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
            MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
            MotorDimensioningStatusMains dimensioningStatusMains,
            MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
            MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
           ValidationResult? dimensioningStatusProductAvailableInDataBase,
            ValidationResult? dimensioningStatusOperatingConditions,
            ConfigurationEngineServiceResult configServiceResult,
            ElectricalBrakingChecksResult electricalBrakingChecksResult,
            MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
            DefaultVPM defaultVpm,
            ValidationResult? dimensioningStatusSelectedFreqConv)
        {
            // Slots 13 to 18 (gearbox status, adapter status, planetary details,
            // gearbox-fits-motor, service factor, gearbox category) get null. So do the
            // adapter/gearbox config slot, the inverter config slot and the last slot, the
            // braking-resistor status.
            InternalSetValidationResults(motorCurrentsForLoads, sumOfMotorInertia, requiredOutputFrequency,
           false, dimensioningStatusConstraints, dimensioningStatusEnvironment, dimensioningStatusLoadMotor, dimensioningStatusMains, dimensioningStatusPortfolioSettings,
                 dimensioningStatusDimensioningSpecs, dimensioningStatusProductAvailableInDataBase, dimensioningStatusOperatingConditions, null, null, null,
                null, null, null, configServiceResult, null, null, electricalBrakingChecksResult, mechanicalBrakeCheckStatus, defaultVpm, dimensioningStatusSelectedFreqConv, null);
        }

        /// <summary>
        /// This variant adds gearbox results for a motor without an adapter. Its gearboxCategory is
        /// non-nullable and is converted implicitly to the nullable parameter of the internal
        /// method.
        /// </summary>
        public void SetValidationResults(
           MotorCurrentsForLoads motorCurrentsForLoads,
            double? sumOfMotorInertia,
            double? requiredOutputFrequency,
            MotorDimensioningStatusConstraints dimensioningStatusConstraints,
            MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
            MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
            MotorDimensioningStatusMains dimensioningStatusMains,
            MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
            MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
            ValidationResult? dimensioningStatusProductAvailableInDataBase,
            ValidationResult? dimensioningStatusOperatingConditions,
            GearBoxDimensioningStatus dimensioningStatusGearBox,
            PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults,
            ValidationResult? dimensioningStatusGearBoxFitsMotor,
            ValidationResult? dimensioningStatusServiceFactor,
            GearboxCategory gearboxCategory,
            ConfigurationEngineServiceResult configServiceResult,
            ElectricalBrakingChecksResult electricalBrakingChecksResult,
            MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
            DefaultVPM defaultVpm,
            ValidationResult? dimensioningStatusSelectedFreqConv)
        {
            // The adapter status and the adapter/gearbox config result are null here. All other
            // gearbox values are passed in the same positions the adapter overload uses. The
            // inverter config slot and the braking-resistor slot are null as well.
            InternalSetValidationResults(motorCurrentsForLoads, sumOfMotorInertia, requiredOutputFrequency,
           false, dimensioningStatusConstraints, dimensioningStatusEnvironment, dimensioningStatusLoadMotor, dimensioningStatusMains, dimensioningStatusPortfolioSettings,
                  dimensioningStatusDimensioningSpecs, dimensioningStatusProductAvailableInDataBase, dimensioningStatusOperatingConditions, dimensioningStatusGearBox, null, planetaryGearboxDetailsResults,
                  dimensioningStatusGearBoxFitsMotor, dimensioningStatusServiceFactor, gearboxCategory, configServiceResult, null, null, electricalBrakingChecksResult,          mechanicalBrakeCheckStatus,      defaultVpm,
                  dimensioningStatusSelectedFreqConv, null);
        }

        /// <summary>
        /// The fullest overload, and the only one that passes showHintThermalBehaviour through
        /// instead of a fixed false. It also passes separate configuration results for the motor
        /// and for the adapter/gearbox.
        /// </summary>
        public void SetValidationResults(
           MotorCurrentsForLoads motorCurrentsForLoads,
            double? sumOfMotorInertia,
            double? requiredOutputFrequency,
           bool showHintThermalBehaviour,
            MotorDimensioningStatusConstraints dimensioningStatusConstraints,
            MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
            MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
            MotorDimensioningStatusMains dimensioningStatusMains,
            MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
            MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
            ValidationResult? dimensioningStatusProductAvailableInDataBase,
            ValidationResult? dimensioningStatusOperatingConditions,
            GearBoxDimensioningStatus dimensioningStatusGearBox,
            GearBoxAdapterDimensioningStatus dimensioningStatusAdapter,
            PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults,
            ValidationResult? dimensioningStatusGearBoxFitsMotor,
            ValidationResult? dimensioningStatusServiceFactor,
            GearboxCategory? gearboxCategory,
            ConfigurationEngineServiceResult configServiceResultMotor,
            ConfigurationEngineServiceResult configServiceResultAdapterGearbox,
            ElectricalBrakingChecksResult electricalBrakingChecksResult,
            MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
            DefaultVPM defaultVpm,
            ValidationResult? dimensioningStatusSelectedFreqConv)
        {
            // Only two slots are null here: the inverter configuration (slot 21) and the
            // braking-resistor status (slot 26), which only the inverter-based overload supplies.
            InternalSetValidationResults(motorCurrentsForLoads, sumOfMotorInertia, requiredOutputFrequency, showHintThermalBehaviour,
            dimensioningStatusConstraints, dimensioningStatusEnvironment, dimensioningStatusLoadMotor, dimensioningStatusMains, dimensioningStatusPortfolioSettings,
            dimensioningStatusDimensioningSpecs, dimensioningStatusProductAvailableInDataBase, dimensioningStatusOperatingConditions, dimensioningStatusGearBox, dimensioningStatusAdapter,
            planetaryGearboxDetailsResults, dimensioningStatusGearBoxFitsMotor, dimensioningStatusServiceFactor, gearboxCategory, configServiceResultMotor, configServiceResultAdapterGearbox,
            null, electricalBrakingChecksResult, mechanicalBrakeCheckStatus, defaultVpm, dimensioningStatusSelectedFreqConv, null);
        }

        /// <summary>
        /// This variant takes no motor currents, planetary details, default VPM or selected
        /// frequency-converter status, and passes null for all of them. It is the only overload
        /// that supplies a braking-resistor status.
        /// </summary>
        public void SetValidationResults(
            double? sumOfMotorInertia,
            double? requiredOutputFrequency,
            MotorDimensioningStatusConstraints dimensioningStatusConstraints,
            MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
            MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
            MotorDimensioningStatusMains dimensioningStatusMains,
            MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
            MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
            ValidationResult? dimensioningStatusProductAvailableInDataBase,
            ValidationResult? dimensioningStatusOperatingConditions,
            GearBoxDimensioningStatus dimensioningStatusGearBox,
            ValidationResult? dimensioningStatusGearBoxFitsMotor,
            ValidationResult? dimensioningStatusServiceFactor,
            GearboxCategory? gearboxCategory,
            ConfigurationEngineServiceResult configServiceResultMotor,
            ConfigurationEngineServiceResult configServiceResultInverter,
            ElectricalBrakingChecksResult electricalBrakingChecksResult,
            MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
            Shared.Motor.DomainServices.Interfaces.DomainClasses.DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus)
        {
            // Here the inverter configuration result takes the position that the motor-and-gearbox overload
            // fills with the adapter/gearbox result. That position stays null in this call.
            InternalSetValidationResults(null, sumOfMotorInertia, requiredOutputFrequency,
           false, dimensioningStatusConstraints, dimensioningStatusEnvironment, dimensioningStatusLoadMotor, dimensioningStatusMains, dimensioningStatusPortfolioSettings,
            dimensioningStatusDimensioningSpecs, dimensioningStatusProductAvailableInDataBase, dimensioningStatusOperatingConditions, dimensioningStatusGearBox, null, null,
            dimensioningStatusGearBoxFitsMotor, dimensioningStatusServiceFactor, gearboxCategory, configServiceResultMotor, null, configServiceResultInverter,
            electricalBrakingChecksResult, mechanicalBrakeCheckStatus, null, null, brakingResistorCheckStatus);
        }

        #region Special Validation Results for LinearMotorCalculationInput

        /// <summary>
        /// Writes linear motor results directly to storage instead of through
        /// InternalSetValidationResults. It uses linear-specific types for the dimensioning specs
        /// and the electrical braking checks.
        /// </summary>
        public void SetLinearMotorValidationResults(
            MotorCurrentsForLoads motorCurrentsForLoads,
            double? requiredOutputFrequency,
            MotorDimensioningStatusConstraints statusConstraints,
            MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
            MotorDimensioningStatusLoadMotor statusLoadMotor,
            MotorDimensioningStatusMains statusMains,
            MotorDimensioningStatusPortfolioSettings statusPortfolioSettings,
            LinearMotorStatusDimSpecs statusDimSpecs,
            ValidationResult? statusProductAvailableInDataBase,
            ValidationResult? statusOperatingConditions,
            ConfigurationEngineServiceResult configServiceResult,
            LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult,
            ValidationResult? statusSelectedFreqConv)
        {
            // The same thirteen values that are about to be stored are passed to the check, so a
            // call that would repeat the stored state writes nothing.
            if (!IsUpdateNeededForLinearMotorValidationResult(motorCurrentsForLoads, requiredOutputFrequency, statusConstraints,
            statusEnvironment, statusLoadMotor, statusMains, statusPortfolioSettings, statusDimSpecs, statusProductAvailableInDataBase,
            statusOperatingConditions, configServiceResult, electricalBrakingChecksResult, statusSelectedFreqConv))
            {
                // Returning early also leaves the stored IsLinearMotor flag and the
                // configuration-engine keys as they were.
                return;
            }
            // The capacity is only an initial size. Thirteen helper calls plus the three
            // configuration entries below are queued.
            var changes = new List<PersistentStorageChange>(20);
            // This flag marks the stored set as linear motor results.
            // DeleteLinearMotorValidationResult removes it along with the other keys.
            AddStorageChangeToList("IsLinearMotor", true, changes);
            AddStorageChangeToList("MotorCurrentsForLoads", motorCurrentsForLoads, changes);
            AddStorageChangeToList("RequiredOutputFrequency", requiredOutputFrequency, changes);
            AddStorageChangeToList("DimensioningStatusConstraints", statusConstraints, changes);
            AddStorageChangeToList("DimensioningStatusEnvironment", statusEnvironment, changes);
            AddStorageChangeToList("DimensioningStatusLoadMotor", statusLoadMotor, changes);
            AddStorageChangeToList("DimensioningStatusMains", statusMains, changes);
            AddStorageChangeToList("DimensioningStatusPortfolioSettings", statusPortfolioSettings, changes);
            AddStorageChangeToList("DimensioningStatusLinearDimSpecs", statusDimSpecs, changes);
            // The three nullable ValidationResult values are stored as their integer values. The
            // lifted conversion keeps null as null, so an unset result stays unset.
            AddStorageChangeToList("DimensioningStatusProductAvailableInDataBase", (int?)statusProductAvailableInDataBase, changes);
            AddStorageChangeToList("DimensioningStatusOperatingConditions", (int?)statusOperatingConditions, changes);
            AddStorageChangeToList("DimensioningStatusSelectedFreqConv", (int?)statusSelectedFreqConv, changes);
            AddStorageChangeToList("LinearMotorElectricalBrakingChecksResult", electricalBrakingChecksResult, changes);

            // When there is a configuration result, a merger is built with only the motor result
            // and null for the other two inputs. The merged state, message and consequences then
            // give the three stored keys.
            if (configServiceResult != null)
            {
                var configMerger = new ConfigurationMerger(configServiceResult, null, null);
                var mergedMessage = configMerger.MergedMessage;
                var mergedState = configMerger.MergedState;
                var mergedConsequences = configMerger.MergedConsequences;

                // The state is stored as an int and the consequences as the serializer's output,
                // not as the objects themselves.
                changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatus", (int)mergedState));
                changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatusMessage", mergedMessage));
                changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineConsequences", ConfigDataSerializationHelper.SerializeConfigEngineConsequences(mergedConsequences)));
            }
            else
            {
                // Without a configuration result, all three keys are removed, so a status from an
                // earlier run does not stay next to the new results.
                changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatus"));
                changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatusMessage"));
                changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineConsequences"));
            }
            // All queued changes go to storage in a single batch call rather than one call per
            // key.
            Storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Removes every key that SetLinearMotorValidationResults can write: the thirteen value
        /// keys, including IsLinearMotor, and the three configuration-engine keys. It does not
        /// check first whether any of them exist.
        /// </summary>
        public void DeleteLinearMotorValidationResult()
        {
            // This list must be kept in sync with the keys written above. A key added there but
            // not here would stay in storage after deletion.
            var changes = new List<PersistentStorageChange>(20)
            {
                PersistentStorageChange.Remove(ReadOnlyMotor, "IsLinearMotor"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "MotorCurrentsForLoads"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "RequiredOutputFrequency"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusConstraints"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusEnvironment"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusLoadMotor"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusMains"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusPortfolioSettings"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusLinearDimSpecs"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusProductAvailableInDataBase"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusOperatingConditions"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusSelectedFreqConv"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "LinearMotorElectricalBrakingChecksResult"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatus"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatusMessage"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineConsequences"),
            };
            // The sixteen removals are applied in one batch call, the same way they are written.
            Storage.MakeBatchChanges(changes);
        }

        #endregion

        #endregion

    }
}
