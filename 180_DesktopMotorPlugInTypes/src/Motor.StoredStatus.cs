/*
 * Reads the motor's stored dimensioning, validation, braking and configuration-engine results from
 * Storage, each under a fixed string key for ReadOnlyMotor, and compares them with values passed
 * in by the caller. The two comparison methods check the results in a fixed order and return true
 * at the first mismatch, and false only when every check agrees. The linear variant checks a
 * smaller set of results and starts with a guard on whether the motor is linear. The typed getters
 * share one pattern: they return null, or a fixed default, when the key is absent, so an absent
 * object or enum entry matches only a null argument. Configuration-engine results from up to three
 * sources are first merged by ConfigurationMerger and then matched against the stored state,
 * message and consequences.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;
using System;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.Infrastructure;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.GearedMotor;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.UnitHandling;
using Shared.Common.PlugIn.SerializationHelper;

namespace Desktop.Motor.PlugIn.Types
{
    public partial class Motor: IMotor
    {
        /// <summary>
        /// Determines whether the motor validation result has changed and the UI should be refreshed
        /// </summary>
        private bool IsUpdateNeededForValidationResult(MotorCurrentsForLoads motorCurrentsForLoads,
                                                   double? sumOfMotorInertia,                                     
                                                   double? requiredOutputFrequency,
                                                   bool showHint4MotorThermalBehaviour,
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
                                                   ConfigurationEngineServiceResult configEngineResultMotor,
                                                   ConfigurationEngineServiceResult configEngineResultAdapterGearbox,
                                                   ConfigurationEngineServiceResult configEngineResultInverter,
                                                   ElectricalBrakingChecksResult electricalBrakingChecksResult,
                                                   MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
                                                   DefaultVPM defaultVpm,
                                                   ValidationResult? dimensioningStatusSelectedFreqConv,
                                                   DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus
                                               )
        {

            #region Motor Validation Results

            // The first mismatch returns true at once, so the later getters are not called at all.
            // Compare.Double.IsEqual is used for the nullable doubles instead of ==, which leaves
            // the handling of null and near-equal values to that helper.
            if (!Compare.Double.IsEqual(this.GetSumOfMotorInertia(), sumOfMotorInertia))
            {
                return true;
            }

            if (!Compare.Double.IsEqual(this.GetRequiredOutputFrequency(), requiredOutputFrequency))
            {
                return true;
            }

            if (Storage.TryGetValue(ReadOnlyMotor, "ShowHint4MotorThermalBehaviour", out bool _) != showHint4MotorThermalBehaviour)
            {
                return true;
            }

            var newDimensioningStatusDimensioningSpecs = this.GetDimensioningStatusDimensioningSpecs();
            // EqualityComparer<T>.Default uses the type's own Equals, or IEquatable<T> if the type
            // implements it. It treats two nulls as equal and a null against a non-null as
            // different, so a status missing from Storage matches only a null argument.
            if (!EqualityComparer<MotorDimensioningStatusDimensioningSpecs>.Default.Equals(newDimensioningStatusDimensioningSpecs, dimensioningStatusDimensioningSpecs))
            {
                return true;
            }

            // Comparisons of ValidationResult? use lifted operators: null == null is true, and
            // null against any value is false. The !(==) and != forms used in the checks below
            // give the same result.
            var newValidationResult = this.GetDimensioningStatusProductAvailableInDataBase();
            if (!(newValidationResult == dimensioningStatusProductAvailableInDataBase))
            {
                return true;
            }

            // Operating conditions, frequency converter, gearbox fit and service factor all reuse
            // newValidationResult. It is reassigned from its own getter before each comparison, so
            // one status never carries into the next check.
            newValidationResult = this.GetDimensioningStatusOperatingConditions();
            if (newValidationResult != dimensioningStatusOperatingConditions)
            {
                return true;
            }

            newValidationResult = this.GetDimensioningStatusSelectedFreqConv();
            if (!(newValidationResult == dimensioningStatusSelectedFreqConv))
            {
                return true;
            }

            newValidationResult = this.GetDimensioningStatusGearBoxFitsMotor();
            if (newValidationResult != dimensioningStatusGearBoxFitsMotor)
            {
                return true;
            }

            newValidationResult = this.GetDimensioningStatusServiceFactor();
            if (!(newValidationResult == dimensioningStatusServiceFactor))
            {
                return true;
            }

            var newDimensioningStatusConstraints = this.GetDimensioningStatusConstraints();
            if (!EqualityComparer<MotorDimensioningStatusConstraints>.Default.Equals(newDimensioningStatusConstraints, dimensioningStatusConstraints))
            {
                return true;
            }

            var newDimensioningStatusMains = this.GetDimensioningStatusMains();
            if (!EqualityComparer<MotorDimensioningStatusMains>.Default.Equals(newDimensioningStatusMains, dimensioningStatusMains))
            {
                return true;
            }

            var newDimensioningStatusPortfolioSettings = this.GetDimensioningStatusPortfolioSettings();
            if (!EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.Equals(newDimensioningStatusPortfolioSettings, dimensioningStatusPortfolioSettings))
            {
                return true;
            }

            var newDimensioningStatusEnvironment = this.GetDimensioningStatusEnvironment();
            if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(newDimensioningStatusEnvironment, dimensioningStatusEnvironment))
            {
                return true;
            }

            var newDimensioningStatusLoadMotor = this.GetDimensioningStatusLoadMotor();
            if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(newDimensioningStatusLoadMotor, dimensioningStatusLoadMotor))
            {
                return true;
            }

            var newMotorCurrentsForLoads = this.GetMotorCurrentsForLoads();
            if (!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(newMotorCurrentsForLoads, motorCurrentsForLoads))
            {
                return true;
            }


            // The gearbox category read from Storage is compared with the argument before any
            // gearbox status, so a change of category alone is enough to signal an update.
            var newGearboxCategory = this.GetGearboxCategory();
            if (!(newGearboxCategory == gearboxCategory))
            {
                return true;
            }
            // Gearbox and adapter statuses are compared even when no gearbox is involved. When
            // both sides are null they match and the check passes.
            var newDimensioningStatusGearBox = this.GetDimensioningStatusGearBox();
            if (!EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(newDimensioningStatusGearBox, dimensioningStatusGearBox))
            {
                return true;
            }

            var newDimensioningStatusAdapter = this.GetDimensioningStatusAdapter();
            if (!EqualityComparer<GearBoxAdapterDimensioningStatus>.Default.Equals(newDimensioningStatusAdapter, dimensioningStatusAdapter))
            {
                return true;
            }

            // The stored planetary results are always read but compared only when the caller's
            // gearboxCategory is Planetary, so for any other category or null their differences
            // are ignored. At this point the stored category has already matched the argument
            // above, so testing the argument is the same as testing the stored value.
            var newPlanetaryGearboxDetailsResults = this.GetPlanetaryGearboxResults();
            if (gearboxCategory == GearboxCategory.Planetary)
            {
                if (!EqualityComparer<PlanetaryGearboxDetailsResults>.Default.Equals(newPlanetaryGearboxDetailsResults, planetaryGearboxDetailsResults))
                {
                    return true;
                }
            }

            // Merges the adapter/gearbox, motor and inverter results, in that constructor order,
            // into one message, one state and one set of consequences. These merged values are
            // what the stored configuration-engine entries are compared against.
            var mergedConfigEngineResult = new ConfigurationMerger(configEngineResultAdapterGearbox, configEngineResultMotor, configEngineResultInverter);

            var mergedMessage = mergedConfigEngineResult.MergedMessage;
            var mergedState = mergedConfigEngineResult.MergedState;
            var mergedConsequences = mergedConfigEngineResult.MergedConsequences;

            // Check whether the state changes
            if (this.TryGetConfigEngineResultState(out ResultState state))
            {
                // When no state is stored, TryGetConfigEngineResultState returns false and this
                // check is skipped, so a missing entry never signals an update on its own.
                if (!state.Equals(mergedState))
                {
                    return true;
                }
            }

            // Compare to the state message
            if (this.TryGetConfigEngineResultMessage(out string configurationEngineResultMessage))
            {
                // A stored null message skips the comparison. A stored non-null message compared
                // with a null merged message makes Equals return false and signals an update. The
                // comparison is ordinal and case-sensitive.
                if (configurationEngineResultMessage != null &&
                    !configurationEngineResultMessage.Equals(mergedMessage))
                {
                    return true;
                }
            }

            if (this.TryGetConfigEngineConsequences(out Dictionary<string, object> configEngineConsequences))
            {
                // The stored consequences come back from TryGetConfigEngineConsequences already
                // deserialized from their string form. _consequenceComparer decides whether the
                // two dictionaries are equal, and the whole check is skipped when no consequences
                // are stored.
                if (!_consequenceComparer.Equals(configEngineConsequences, mergedConsequences))
                {
                    return true;
                }
            }

            // The braking checks that follow cover electrical braking, the mechanical brake and
            // the braking resistor. Each comparison accepts null on either side, and a missing
            // stored result against a non-null argument signals an update.
            var newElectricalBrakingChecksResult = this.GetElectricalBrakingChecksResult();
            if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(newElectricalBrakingChecksResult, electricalBrakingChecksResult))
            {
                return true;
            }
            // The static object.Equals treats two nulls as equal and a single null as different.
            // Otherwise it calls the stored instance's Equals with the argument.
            if (!object.Equals(this.GetMechanicalBrakeCheckStatus(), mechanicalBrakeCheckStatus))
            {
                return true;
            }

            var newBrakingResistorCheckStatus = this.GetBrakingResistorCheckStatus();
            if (!EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.Equals(newBrakingResistorCheckStatus, brakingResistorCheckStatus))
            {
                return true;
            }

            // GetDefaultVPM always builds a new instance, so Equals is never called on null.
            // Whether the two match depends on DefaultVPM's own Equals.
            if (!this.GetDefaultVPM().Equals(defaultVpm))
            {
                return true;
            }

            #endregion

            // Reached only when every stored value matched its argument.
            return false;
        }

        /// <summary>
        /// Determines whether the linear motor validation result has changed and the ui should be refreshed.
        /// Equivalent to IsUpdateNeededForValidationResult, meaning that changes can be applied to both function).
        /// </summary>
        private bool IsUpdateNeededForLinearMotorValidationResult(MotorCurrentsForLoads motorCurrentsForLoads,              
                                                   double? requiredOutputFrequency,                                  
                                                   MotorDimensioningStatusConstraints statusConstraints,
                                                   MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
                                                   MotorDimensioningStatusLoadMotor statusLoadMotor,
                                                   MotorDimensioningStatusMains statusMains,
                                                   MotorDimensioningStatusPortfolioSettings statusPortfolioSettings,
                                                   LinearMotorStatusDimSpecs statusDimSpecs,
                                                   ValidationResult? statusProductAvailableInDataBase,
                                                   ValidationResult? statusOperatingConditions,
                                                   ConfigurationEngineServiceResult configEngineResult,
                                                   LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult,
                                                   ValidationResult? statusSelectedFreqConv
                                               )
        {          
            // GetIsLinearMotor gives a nullable bool, and both false and null fail the != true
            // test. A motor not stored as linear therefore reports that an update is needed
            // without running any of the checks below.
            var isLinearMotor = this.GetIsLinearMotor();
            if (isLinearMotor != true)
            {
                return true;
            }

            // Unlike the rotary method, this one compares no inertia, thermal hint, gearbox,
            // adapter, service factor, mechanical brake, braking resistor or VPM defaults.
            if (!Compare.Double.IsEqual(this.GetRequiredOutputFrequency(), requiredOutputFrequency))
            {
                return true;
            }

            // Linear dimensioning specs are read from their own key,
            // DimensioningStatusLinearDimSpecs, not from the rotary
            // DimensioningStatusDimensioningSpecs key.
            var statusLinearMotorDimSpecs = this.GetLinearMotorStatusDimSpecs();
            if (!EqualityComparer<LinearMotorStatusDimSpecs>.Default.Equals(statusLinearMotorDimSpecs, statusDimSpecs))
            {
                return true;
            }

            var newValidationResult = this.GetDimensioningStatusProductAvailableInDataBase();
            if (!(newValidationResult == statusProductAvailableInDataBase))
            {
                return true;
            }

            newValidationResult = this.GetDimensioningStatusOperatingConditions();
            if (!(newValidationResult == statusOperatingConditions))
            {
                return true;
            }

            newValidationResult = this.GetDimensioningStatusSelectedFreqConv();
            if (!(newValidationResult == statusSelectedFreqConv))
            {
                return true;
            }

            var newDimensioningStatusConstraints = this.GetDimensioningStatusConstraints();
            if (!EqualityComparer<MotorDimensioningStatusConstraints>.Default.Equals(newDimensioningStatusConstraints, statusConstraints))
            {
                return true;
            }

            var newDimensioningStatusMains = this.GetDimensioningStatusMains();
            if (!EqualityComparer<MotorDimensioningStatusMains>.Default.Equals(newDimensioningStatusMains, statusMains))
            {
                return true;
            }

            var newDimensioningStatusPortfolioSettings = this.GetDimensioningStatusPortfolioSettings();
            if (!EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.Equals(newDimensioningStatusPortfolioSettings, statusPortfolioSettings))
            {
                return true;
            }

            var newDimensioningStatusEnvironment = this.GetDimensioningStatusEnvironment();
            if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(newDimensioningStatusEnvironment, statusEnvironment))
            {
                return true;
            }

            var newDimensioningStatusLoadMotor = this.GetDimensioningStatusLoadMotor();
            if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(newDimensioningStatusLoadMotor, statusLoadMotor))
            {
                return true;
            }

            var newMotorCurrentsForLoads = this.GetMotorCurrentsForLoads();
            if (!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(newMotorCurrentsForLoads, motorCurrentsForLoads))
            {
                return true;
            }
           
            // Only one configuration-engine result is passed for a linear motor. It goes into the
            // first constructor slot, the one that takes the adapter/gearbox result in the rotary
            // method, and the other two slots are null.
            var mergedConfigEngineResult = new ConfigurationMerger(configEngineResult, null, null);

            // Even with two null inputs, the merged message, state and consequences are taken from
            // the merger and compared in the same three steps as in the rotary method. Missing
            // stored entries skip their check.
            var mergedMessage = mergedConfigEngineResult.MergedMessage;
            var mergedState = mergedConfigEngineResult.MergedState;
            var mergedConsequences = mergedConfigEngineResult.MergedConsequences;

            if (this.TryGetConfigEngineResultState(out ResultState state))
            {
                if (!state.Equals(mergedState))
                {
                    return true;
                }
            }

            if (this.TryGetConfigEngineResultMessage(out string configurationEngineResultMessage))
            {
                if (configurationEngineResultMessage != null &&
                    !configurationEngineResultMessage.Equals(mergedMessage))
                {
                    return true;
                }
            }

            if (this.TryGetConfigEngineConsequences(out Dictionary<string, object> configEngineConsequences))
            {
                if (!_consequenceComparer.Equals(configEngineConsequences, mergedConsequences))
                {
                    return true;
                }
            }

            // The linear braking result is stored under its own key and compared by value through
            // EqualityComparer. A missing entry matches only a null argument.
            var newElectricalBrakingChecksResult = this.GetLinearMotorElectricalBrakingChecksResult();
            if (!EqualityComparer<LinearMotorElectricalBrakingChecksResult>.Default.Equals(newElectricalBrakingChecksResult, electricalBrakingChecksResult))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by both comparison methods and by GetConfigurationEngineStatus. The bool result
        /// tells whether a state is stored at all.
        /// </summary>
        private bool TryGetConfigEngineResultState(out ResultState state)
        {
            return Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineStatus", out state);
        }

        private bool TryGetConfigEngineResultMessage(out string message)
        {
            return Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineStatusMessage", out message);
        }

        private bool TryGetConfigEngineConsequences(out Dictionary<string, object> configConsequences)
        {
            // The out dictionary is set to a new empty instance before the lookup, so callers get
            // an empty dictionary rather than null when the key is missing.
            // GetConfigurationConsequences depends on this and ignores the bool.
            configConsequences = new Dictionary<string, object>();
            if (Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineConsequences", out string configDataConsequences))
            {
                // The consequences are kept in Storage as a string and rebuilt by deserializing on
                // every call. Nothing here writes changes made to the returned dictionary back to
                // Storage.
                configConsequences = ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(configDataConsequences);
                return true;
            }

            return false;
        }

        /// <summary>
        /// With no stored state, NotTriggered is returned. Callers therefore cannot tell a missing
        /// entry from a stored NotTriggered.
        /// </summary>
        public ResultState GetConfigurationEngineStatus()
        {
            if (TryGetConfigEngineResultState(out var state))
            {
                return state;
            }

            return ResultState.NotTriggered;
        }

        /// <summary>
        /// Never returns null for a missing key, because the out value starts as an empty
        /// dictionary. The success flag is discarded.
        /// </summary>
        public Dictionary<string, object> GetConfigurationConsequences()
        {
            TryGetConfigEngineConsequences(out var configEngineConsequences);
            return configEngineConsequences;
        }

        /// <summary>
        /// This getter and the next read through ReadOnlyMotorPersistence for SizerMotor, not from
        /// Storage like the status getters.
        /// </summary>
        public bool? GetOverloadChangeable()
        {
            return ReadOnlyMotorPersistence.GetOverloadChangeable(SizerMotor);
        }

        public bool? GetOptimalGearRatioOnly()
        {
            return ReadOnlyMotorPersistence.GetOptimalGearRatioOnly(SizerMotor);
        }

        public MotorBasicData GetMotorBasicData()
        {
            // If DbAdapterForMotors is null the call is skipped and null is returned. If no
            // base-type data is selected, a null base type id is passed to the adapter.
            // CancellationToken.None means the lookup cannot be cancelled from here.
            MotorBasicData motorBasicData = DbAdapterForMotors?.GetMotorBasicData(this.GetSelectedBaseTypeDataId()?.MotorBaseTypeId, System.Threading.CancellationToken.None);
            return motorBasicData;
        }

        public MotorCurrentsForLoads GetMotorCurrentsForLoads()
        {
            // The out value is returned only when the lookup succeeds. The explicit null return
            // keeps the result independent of whatever TryGetValue leaves in the out variable on
            // failure.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "MotorCurrentsForLoads", out MotorCurrentsForLoads motorCurrentsForLoads))
            {
                return null;
            }

            return motorCurrentsForLoads;
        }

        public ElectricalBrakingChecksResult GetElectricalBrakingChecksResult()
        {
            // Returns the rotary electrical braking result. The linear result lives under a
            // separate key, read by GetLinearMotorElectricalBrakingChecksResult, and the two are
            // not compared with each other here.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "ElectricalBrakingChecksResult", out ElectricalBrakingChecksResult electricalBrakingChecksResult))
            {
                return null;
            }

            return electricalBrakingChecksResult;
        }

        public LinearMotorElectricalBrakingChecksResult GetLinearMotorElectricalBrakingChecksResult()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "LinearMotorElectricalBrakingChecksResult", out LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult))
            {
                return null;
            }

            return electricalBrakingChecksResult;
        }

        private MechanicalBrakeCheckStatus GetMechanicalBrakeCheckStatus()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "MechanicalBrakeCheckStatus", out MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus))
            {
                return null;
            }

            return mechanicalBrakeCheckStatus;
        }

        public bool IsDriveSystemCustomBrakingResistorSelected()
        {
            return ReadOnlyMotorPersistence.IsDriveSystemCustomBrakingResistorSelected(this.SizerMotor);
        }

        public DriveSystemBrakingResistorDimensioningStatus GetBrakingResistorCheckStatus()
        {
            // Read under the key BrakingResistorCheckStatus. A missing entry makes the rotary
            // comparison report a change whenever a non-null status is passed in.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "BrakingResistorCheckStatus", out DriveSystemBrakingResistorDimensioningStatus driveSystemBrakingResistorDimensioningStatus))
            {
                return null;
            }

            return driveSystemBrakingResistorDimensioningStatus;
        }

        public MotorDimensioningStatusConstraints GetDimensioningStatusConstraints()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusConstraints", out MotorDimensioningStatusConstraints dimensioningStatusConstraints))
            {
                return null;
            }

            return dimensioningStatusConstraints;
        }

        public DefaultVPM GetDefaultVPM()
        {
            // Each flag is true only when its key exists and the stored bool is true, and a
            // missing key gives false. For example, if only Default_VPM410 is stored as true, the
            // result is VPM410 true and VPM820 false.
            return new DefaultVPM()
            {
                VPM410 = this.Storage.TryGetValue(this.ReadOnlyMotor, "Default_VPM410", out bool isVPM410Default) && isVPM410Default,
                VPM820 = this.Storage.TryGetValue(this.ReadOnlyMotor, "Default_VPM820", out bool isVPM820Default) && isVPM820Default
            };
        }

        public MotorOrGearboxDimensioningStatusEnvironment GetDimensioningStatusEnvironment()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusEnvironment", out MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment))
            {
                return null;
            }

            return dimensioningStatusEnvironment;
        }

        public MotorDimensioningStatusLoadMotor GetDimensioningStatusLoadMotor()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusLoadMotor", out MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor))
            {
                return null;
            }

            return dimensioningStatusLoadMotor;
        }

        public MotorDimensioningStatusMains GetDimensioningStatusMains()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusMains", out MotorDimensioningStatusMains dimensioningStatusMains))
            {
                return null;
            }

            return dimensioningStatusMains;
        }

        public MotorDimensioningStatusPortfolioSettings GetDimensioningStatusPortfolioSettings()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusPortfolioSettings", out MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings))
            {
                return null;
            }

            return dimensioningStatusPortfolioSettings;
        }

        public GearBoxDimensioningStatus GetDimensioningStatusGearBox()
        {
            // Public, unlike the adapter and planetary getters below, which are private and are
            // read by the rotary comparison in this file.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusGearBox", out GearBoxDimensioningStatus dimStatusGearBox))
            {
                return null;
            }

            return dimStatusGearBox;
        }

        private GearBoxAdapterDimensioningStatus GetDimensioningStatusAdapter()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusAdapter", out GearBoxAdapterDimensioningStatus dimStatusAdapter))
            {
                return null;
            }

            return dimStatusAdapter;
        }

        private PlanetaryGearboxDetailsResults GetPlanetaryGearboxResults()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "PlanetaryGearboxDetailsResults", out PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults))
            {
                return null;
            }

            return planetaryGearboxDetailsResults;
        }

        private GearboxCategory? GetGearboxCategory()
        {
            // The stored value is itself a nullable category, so a stored null and a missing key
            // both come back as null and cannot be told apart.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "GearboxCategory", out GearboxCategory? gearboxCategory))
            {
                return null;
            }

            return gearboxCategory;
        }

        public MotorDimensioningStatusDimensioningSpecs GetDimensioningStatusDimensioningSpecs()
        {
            // The rotary and linear specs are kept under separate keys, so storing one does not
            // affect the comparison of the other.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusDimensioningSpecs", out MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs))
            {
                return null;
            }
            return dimensioningStatusDimensioningSpecs;
        }

        public LinearMotorStatusDimSpecs GetLinearMotorStatusDimSpecs()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusLinearDimSpecs", out LinearMotorStatusDimSpecs linearMotorStatusDimSpecs))
            {
                return null;
            }
            return linearMotorStatusDimSpecs;
        }

        /// <summary>
        /// The result is stored as an int and cast to ValidationResult. A C# enum cast does not
        /// check the value, so an integer that matches no member still produces a non-null result.
        /// </summary>
        public ValidationResult? GetDimensioningStatusProductAvailableInDataBase()
        {
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusProductAvailableInDataBase", out int dimensioningStatusProductAvailableInDataBase))
            {
                return null;
            }
            
            return (ValidationResult)dimensioningStatusProductAvailableInDataBase;
        }

        public ValidationResult? GetDimensioningStatusOperatingConditions()
        {
            // Uses the same int storage and unchecked cast as the database-availability status. A
            // missing key gives null, which matches only a null argument in the lifted
            // comparisons.
            if (!this.Storage.TryGetValue(this.ReadOnlyMotor, "DimensioningStatusOperatingConditions", out int dimensioningStatusOperatingConditions))
            {
                return null;
            }
            
            return (ValidationResult)dimensioningStatusOperatingConditions;
        }

        public ValidationResult? GetDimensioningStatusSelectedFreqConv()
        {
            if (!Storage.TryGetValue(ReadOnlyMotor, "DimensioningStatusSelectedFreqConv", out int selectedFreqConv))
            {
                return null;
            }

            return (ValidationResult)selectedFreqConv;
        }
    }
}
