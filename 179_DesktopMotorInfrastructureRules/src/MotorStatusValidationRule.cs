/*
 * Builds the motor validation result for rotary motors and drive systems from dimensioning
 * statuses held in persistent storage. The integer under "ValMotor_VS" must be Done before any
 * detail is read. Otherwise a calculation error is returned. For a Done state,
 * CreateDetailedStatusResults walks a fixed priority chain of checks, each reading one storage
 * entry through a small helper. The first failing check sets the title, message and result type.
 * Error checks run before the load checks, and warnings are reported only when no error applies.
 * Most helpers treat a missing storage entry as passing, so only stored failures produce messages.
 */
using System;
using Shared.Common.Infrastructure.PropertyNames.Motor;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.LinearMotor;

namespace Desktop.Motor.Infrastructure.Rules
{
    public sealed class MotorStatusValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => this.GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { RotaryMotorDeviceType.SizerDeviceTypeId, DriveSystemDeviceType.SizerDeviceTypeId };
        public override ExtensibleGroupType ExtGroupType => null;
        public override Guid RuleId => Guid.Parse("6c39faa7-66f1-11e7-9598-0800200c9a66");
        /// <summary>
        /// Must match the key read in GetValidationState.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValMotor_VS" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The stored integer is cast to the enum. A missing key yields Undefined, which the
            // caller treats as not Done.
            return storage.TryGetValue(businessObjectId, "ValMotor_VS", out int validationState) ? (ValidationState)validationState : ValidationState.Undefined;
        }

        protected override Desktop.Common.Infrastructure.Commons.TstCalculationResult CreateTstCalculationResult(
            IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string title = string.Empty;
            string message = string.Empty;
            CalculationResultType resultType = CalculationResultType.None;

            // Null storage yields an empty title and message with result type None, before any
            // validation state is looked at.
            if (storage == null)
                return new Desktop.Common.Infrastructure.Commons.TstCalculationResult(title, message, resultType);

            // A missing flag means the motor is handled as non-linear, which selects the rotary
            // dimensioning-spec and braking entries.
            if (!storage.TryGetValue(businessObjectId, "IsLinearMotor", out bool isLinearMotor))
                isLinearMotor = false;

            // A Done state leads to the detailed chain. Any other state reports a calculation
            // error without reading the detail entries.
            if (ValidationState.Done != validationState)
            {
                message = "ID_MsgErrorValidationMotor";
                resultType = CalculationResultType.CalculationError;
            }
            else
            {
                (title, message, resultType) = CreateDetailedStatusResults(storage, businessObjectId, title, isLinearMotor, message, resultType);
            }

            return new Desktop.Common.Infrastructure.Commons.TstCalculationResult(title, message, resultType);
        }

        /// <summary>
        /// The incoming title, message and result type are returned unchanged when every check
        /// passes. With the caller's values, that gives an empty title and message with result type
        /// None.
        /// </summary>
        private static (string, string, CalculationResultType) CreateDetailedStatusResults(IPersistentStorage storage, string businessObjectId, string title, bool isLinearMotor, string message, CalculationResultType resultType)
        {
            // The dim-spec states are read up front because the traversing-distance, dimensioning
            // and air-gap branches further down need them.
            GetDimSpecStates(isLinearMotor, storage, businessObjectId, out ValidationResult dimSpecSumState, out ValidationResult traversingDistanceStateIfLinear, out ValidationResult airGapStateIfLinear);

            // The order of the branches is the priority. For example, a motor that is both
            // unavailable in the database and overloaded reports only the product message.
            if (!IsProductAvailableInDatabase(storage, businessObjectId))
            {
                title = "ID_ValidationMotor";
                message = "ID_Product_Not_Available";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForSelectedFreqConv(storage, businessObjectId))
            {
                title = "ID_ValidationSelectedFreqConv";
                message = "ID_MsgErrorSelectedFreqConv";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForOperatingConditions(storage, businessObjectId))
            {
                title = "ID_ValidationMotorAgainstOperatingConditions";
                message = "ID_MsgErrorMotorOperatingConditions";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForPortfolioSelection(storage, businessObjectId, out ValidationResult explosionProtection, out ValidationResult serviceFactorSimogearAtex1And21, out ValidationResult motorEncoderSafety))
            {
                // IsSuitableForPortfolioSelection also supplies the explosion-protection,
                // service-factor and encoder-safety states. Every later branch is reached only
                // after it has run, so those out values are always assigned there.
                title = "ID_ValidationMotorVsPortfolioSettings";
                message = "ID_MsgErrorMotorPortfolioSelection";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForEnvironment(storage, businessObjectId, explosionProtection))
            {
                // The explosion-protection state from the portfolio entry is folded into the
                // environment sum here and is not reported on its own.
                title = "ID_ValidationMotorVsPortfolioSettings";
                message = "ID_MsgErrorMotorEnvironment";
                resultType = CalculationResultType.Error;
            }
            else if (ValidationResult.Error == serviceFactorSimogearAtex1And21)
            {
                title = "ID_ValidationMotorVsPortfolioSettings";
                message = "ID_MsgServiceFactorSimogearAtex1And21";
                resultType = CalculationResultType.Error;
            }
            else if (ValidationResult.Error == motorEncoderSafety)
            {
                // Only an encoder-safety Error stops the chain here. A Warning is reported at the
                // very end, after the load checks.
                title = "Sizer_ID_ValidationMotorEncoderVsPortfolioSettingsSafety";
                message = "Sizer_ID_MsgErrorMotorEncoderSafety";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForProductSeries(storage, businessObjectId))
            {
                title = "ID_ValidationMotorVsPortfolioSettings";
                message = "ID_MsgErrorNotSelectedInPortfolio";
                resultType = CalculationResultType.Error;
            }
            else if (traversingDistanceStateIfLinear == ValidationResult.Error)
            {
                // For rotary motors this state stays __Uninitialized__, so the branch matches only
                // for linear motors.
                title = "ID_ValidationOfTraversingDistance";
                message = "ID_MsgErrorTraversingDistance";
                resultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForDimensioning(storage, businessObjectId, dimSpecSumState))
            {
                title = "ID_ValidationMotorAgainstDimensioning";
                message = "ID_MsgErrorMotorDimensioning";
                resultType = CalculationResultType.Error;
            }
            else if (!IsGearboxFitsMotor(storage, businessObjectId))
            {
                title = "ID_ValidationMotor";
                message = "ID_ValidationGearboxFitsMotor";
                resultType = CalculationResultType.Error;
            }
            else
            {
                // The load check exposes its summed state so the branches can tell Unknown from
                // Error. Any other unsuitable state leaves the title, message and result type as
                // they came in.
                if (!IsSuitableForTheLoad(isLinearMotor, storage, businessObjectId, out ValidationResult loadSumState))
                {
                    if (ValidationResult.Unknown == loadSumState)
                    {
                        title = "ID_ValidationMotorAgainstLoad";
                        message = "ID_MsgMotorUnknown";
                        resultType = CalculationResultType.Unknown;
                    }
                    else if (ValidationResult.Error == loadSumState)
                    {
                        title = "ID_ValidationMotorAgainstLoad";
                        message = "ID_MsgErrorMotorLoad";
                        resultType = CalculationResultType.Error;
                    }
                }
                else if (!IsSuitableThermalStaticWorkLoad(storage, businessObjectId))
                {
                    // Thermal static workload is left out of the load sum state and checked here,
                    // so it gets its own message.
                    title = "ID_ValidationMotorAgainstLoad";
                    message = "ID_MsgErrorThermalStaticTorque";
                    resultType = CalculationResultType.Error;
                }
                else if (!IsCurrentCalculable(storage, businessObjectId))
                {
                    title = "ID_MsgErrorTitleMotorCurrentNotCalculable";
                    message = "ID_MsgErrorMotorCurrentNotCalculable";
                    resultType = CalculationResultType.Error;
                }
                else if (ValidationResult.Warning == loadSumState)
                {
                    // A load warning is reported only when the load check passed. So a summed
                    // Warning must be accepted by StateTranslator to reach this branch.
                    title = "ID_ValidationMotorAgainstLoad";
                    message = "ID_MsgMotorProbablyOverloaded";
                    resultType = CalculationResultType.Warning;
                }
                else if (airGapStateIfLinear == ValidationResult.Warning)
                {
                    // As with traversing distance, this matches only for linear motors, since
                    // rotary motors leave the air-gap state __Uninitialized__.
                    title = "ID_ValidationOfAirGap";
                    message = "ID_MsgWarningAirGap";
                    resultType = CalculationResultType.Warning;
                }
                else if (ValidationResult.Warning == motorEncoderSafety)
                {
                    title = "Sizer_ID_ValidationMotorEncoderVsPortfolioSettingsSafety";
                    message = "Sizer_ID_MsgWarningMotorEncoderSafety";
                    resultType = CalculationResultType.Warning;
                }
            }

            // Tuple order is title, message, result type. The caller deconstructs it in that
            // order.
            return (title, message, resultType);
        }

        /// <summary>
        /// Get to distinguish between linear motor an normal motor
        /// </summary>
        private static void GetDimSpecStates(bool isLinearMotor, IPersistentStorage storage, string businessObjectId, out ValidationResult dimSpecSumState, out ValidationResult traversingDistanceStateIfLinear, out ValidationResult airGapStateIfLinear)
        {
            // init defaults
            dimSpecSumState = ValidationResult.__Uninitialized__;
            traversingDistanceStateIfLinear = ValidationResult.__Uninitialized__;
            airGapStateIfLinear = ValidationResult.__Uninitialized__;

            // Linear motors fill all three outputs from one entry. Rotary motors set only the sum
            // state. If the entry is missing, everything stays __Uninitialized__ and is passed on
            // as such.
            if (isLinearMotor)
            {
                // get result for the dimensioning of the linear motor specs
                if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusLinearDimSpecs, out LinearMotorStatusDimSpecs linDimSpecStatus))
                {
                    // for our sumstate we don't care if its the env, 
                    // motor specs or portfolio status
                    dimSpecSumState = linDimSpecStatus.SumState;
                    traversingDistanceStateIfLinear = linDimSpecStatus.Ok_TraversingDistance;
                    airGapStateIfLinear = linDimSpecStatus.Ok_AirGap;
                }
            }
            else
            {
                // get result for the dimensioning of the normal motor specs
                if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusDimensioningSpecs, out MotorDimensioningStatusDimensioningSpecs dimensioningSpecsStatus))
                {
                    // for our sumstate we don't care if its the env, 
                    // motor specs or portfolio status
                    dimSpecSumState = dimensioningSpecsStatus.SumState;
                }
            }
        }

        private static bool IsProductAvailableInDatabase(IPersistentStorage storage, string businessObjectId)
        {
            // This is stricter than the int-based checks at the end of the class. Any stored value
            // other than Done fails, while a missing key passes. For example, a stored Undefined
            // fails here but would pass IsSuitableForSelectedFreqConv.
            return !storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusProductAvailableInDataBase, out int dimensioningStatusProductAvailableInDataBase)
                   || dimensioningStatusProductAvailableInDataBase == (int)ValidationState.Done;
        }

        /// <summary>
        /// Only certificates, selected solutions and gearbox category decide this result. The other
        /// three states are handed out for separate branches so they can get their own titles.
        /// </summary>
        private static bool IsSuitableForPortfolioSelection(IPersistentStorage storage, string businessObjectId, out ValidationResult explosionProtection, out ValidationResult serviceFactorSimogearAtex1And21, out ValidationResult motorEncoderSafety)
        {
            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusPortfolioSettings, out MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings))
            {
                // The check passes only when the combined state is exactly Ok, so a Warning in any
                // of the three inputs also fails it.
                var sumState = SumStateCalculator.GetSumState(new[]
                                                                 {
                                                                     dimensioningStatusPortfolioSettings.OkProductCertificates, dimensioningStatusPortfolioSettings.OkSelectedSolutions,
                                                                     dimensioningStatusPortfolioSettings.OkGearboxCategory
                                                                 });
                explosionProtection = dimensioningStatusPortfolioSettings.OkExplosionProtection;
                serviceFactorSimogearAtex1And21 = dimensioningStatusPortfolioSettings.OkServiceFactorSimogearAtex1And21;
                motorEncoderSafety = dimensioningStatusPortfolioSettings.OkMotorEncoder4Safety;
                return sumState == ValidationResult.Ok;
            }
            // Without a portfolio entry, all handed-out states are Ok, so the environment,
            // service-factor and encoder branches cannot fail because of portfolio data.
            explosionProtection = ValidationResult.Ok;
            serviceFactorSimogearAtex1And21 = ValidationResult.Ok;
            motorEncoderSafety = ValidationResult.Ok;
            return true;
        }

        private static bool IsSuitableForEnvironment(IPersistentStorage storage, string businessObjectId, ValidationResult explosionProtection)
        {
            // The explosion-protection state always takes part. Environment and mains states join
            // only when they are stored.
            var sumStates = new List<ValidationResult>(3) { explosionProtection };

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusEnvironment, out MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment))
            {
                sumStates.Add(dimensioningStatusEnvironment.SumState);
            }

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusMains, out MotorDimensioningStatusMains dimensioningStatusMains))
            {
                sumStates.Add(dimensioningStatusMains.SumState);
            }

            if (sumStates.Count == 0)
                return true;

            // The check needs the combined state to be exactly Ok, unlike the dimensioning and
            // load checks, which use StateTranslator.
            return SumStateCalculator.GetSumState(sumStates) == ValidationResult.Ok;
        }

        private static bool IsSuitableForProductSeries(IPersistentStorage storage, string businessObjectId)
        {
            // A missing portfolio entry passes. Otherwise selected solutions must be exactly Ok.
            return !(storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusPortfolioSettings, out MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings))
                          || dimensioningStatusPortfolioSettings.OkSelectedSolutions == ValidationResult.Ok;
        }

        private static bool IsSuitableForDimensioning(IPersistentStorage storage, string businessObjectId, ValidationResult dimSpecSumState)
        {
            // The dim-spec state from GetDimSpecStates is always included, even when it is
            // __Uninitialized__. Constraints, gearbox dim specs and service factor join only when
            // stored.
            var sumStates = new List<ValidationResult>(4);
            sumStates.Add(dimSpecSumState);

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusConstraints, out MotorDimensioningStatusConstraints dimensioningStatusConstraints))
            {
                sumStates.Add(dimensioningStatusConstraints.SumState);
            }

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusGearBox, out GearBoxDimensioningStatus dimensioningStatusGearBox))
            {
                // For the gearbox, only the dimensioning-specs part of its status is included
                // here. Its mechanical state is handled elsewhere.
                sumStates.Add(dimensioningStatusGearBox.DimSpecsAndPortfolio.DimensioningStatusDimSpecs.SumState);
            }

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensionStatusServiceFactor, out ValidationResult dimensioningStatusServiceFactor))
            {
                sumStates.Add(dimensioningStatusServiceFactor);
            }

            if (sumStates.Count == 0)
                return true;

            // Suitability is decided by StateTranslator, not by equality with Ok, so acceptance
            // depends on its rules for each state.
            return StateTranslator.IsResultStateSuitable(SumStateCalculator.GetSumState(sumStates));
        }

        private static bool IsSuitableThermalStaticWorkLoad(IPersistentStorage storage, string businessObjectId)
        {
            // A missing load entry passes. Otherwise StateTranslator decides on the thermal static
            // workload status alone.
            return !(storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusLoadMotor, out MotorDimensioningStatusLoadMotor dimensioningMotorLoadStatus))
                          || StateTranslator.IsResultStateSuitable(dimensioningMotorLoadStatus.Ok_Mot_Static_WorkLoad_Thermal);
        }

        private static bool IsSuitableForTheLoad(bool isLinearMotor, IPersistentStorage storage, string businessObjectId, out ValidationResult result)
        {
            // At most two states are collected, because the linear and non-linear braking entries
            // exclude each other through the flag.
            var sumStates = new List<ValidationResult>(2);

            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusLoadMotor, out MotorDimensioningStatusLoadMotor dimensioningMotorLoadStatus))
            {
                // This sum excludes thermal static torque and inertia ratio. Thermal static torque
                // gets its own later check.
                sumStates.Add(dimensioningMotorLoadStatus.SumStateWithoutThermalStaticTorqueAndInertiaRatio);
            }

            // for electrical braking add the check,
            // for linear electrical braking add the check
            if (!isLinearMotor
                && storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.ElectricalBrakingChecksResult, out ElectricalBrakingChecksResult dimensioningElecBrakingStatus))
            {
                // For rotary motors only the applicability flag of the braking checks counts.
                // Linear motors use the full braking sum state below.
                sumStates.Add(dimensioningElecBrakingStatus.Ok_Applicability);
            }

            if (isLinearMotor && storage.TryGetValue(businessObjectId,
                                                     MotorStoragePropertyNames.LinearMotorElectricalBrakingChecksResult,
                                                     out LinearMotorElectricalBrakingChecksResult linearMotorElectricalBrakingChecksResult))
            {
                sumStates.Add(linearMotorElectricalBrakingChecksResult.SumState);
            }

            // The summed state is handed out whether or not it is suitable, because the caller
            // needs it to choose between the Unknown, Error and Warning messages.
            result = SumStateCalculator.GetSumState(sumStates);
            return StateTranslator.IsResultStateSuitable(result);
        }

        private static bool IsCurrentCalculable(IPersistentStorage storage, string businessObjectId)
        {
            // A missing entry, a null object or null currents all pass. Only an explicit Error
            // status marks the current as not calculable.
            if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.MotorCurrentsForLoads, out MotorCurrentsForLoads motorCurrentsForLoad))
            {
                if (motorCurrentsForLoad?.CurrentsForLoad != null)
                    return motorCurrentsForLoad.CurrentsForLoad.Ok_CurrentCalculable != ValidationResult.Error;
            }
            return true;
        }

        private static bool IsSuitableForSelectedFreqConv(IPersistentStorage storage, string businessObjectId)
        {
            // The frequency converter state is stored as an integer. Only Failed fails, so Done,
            // Undefined or a missing key all pass.
            return !(storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusSelectedFreqConv, out int dimensioningStatusSelectedFreqConv))
                          || (dimensioningStatusSelectedFreqConv != (int)ValidationState.Failed);
        }

        private static bool IsSuitableForOperatingConditions(IPersistentStorage storage, string businessObjectId)
        {
            // Same rule as the converter check: only a stored Failed operating-conditions state
            // fails.
            return !(storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusOperatingConditions, out int dimensioningStatusOperatingConditions))
                          || (dimensioningStatusOperatingConditions != (int)ValidationState.Failed);
        }

        private static bool IsGearboxFitsMotor(IPersistentStorage storage, string businessObjectId)
        {
            // Same rule again: only a stored Failed fit state reports that the gearbox does not
            // fit the motor.
            return !(storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusGearBoxFitsMotor, out int dimensioningStatusGearBoxFitsMotor))
                          || (dimensioningStatusGearBoxFitsMotor != (int)ValidationState.Failed);
        }
    }
}
