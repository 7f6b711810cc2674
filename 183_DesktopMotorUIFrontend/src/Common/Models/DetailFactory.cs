/*
 * Builds the rows of a motor details view: each row is a detail model that pairs a resource key or
 * translated name with formatted value, limit, unit, icon and tooltip. The pending and error flags
 * set in the constructor gate nearly every builder. When either flag is set, or input is missing,
 * rows are still produced, but with empty values and "ID_NotAvailable" as the unit key. Raw
 * numbers go through the unit globalization object to get an optimal display unit. Two-value
 * conversions give a value and a limit in one shared unit, and validation results become status
 * icons. Derived classes supply the abstract getters and call the protected builders and row
 * helpers below.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Media;
using Desktop.Motor.UI.Frontend.Common.Controls;
using Desktop.Common.Infrastructure.Commons.NumericValue;

using JetBrains.Annotations;
using Compare = Siemens.Sizer.Significance.Compare;
namespace Desktop.Motor.UI.Frontend.Common.Models
{
    /// <summary>
    /// Provides data for motor details listing.
    /// </summary>
    public abstract class DetailFactory
    {
        /// <summary>
        /// Shared with derived classes and used both to translate tooltip and row text and to build
        /// every ImageProvider that maps a validation result to an icon.
        /// </summary>
        protected readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Passed into every row so the model can show its pending state; together with
        /// _errorOccurred it also stops the builders from reading any dimensioning data.
        /// </summary>
        protected readonly bool _isPending;
        /// <summary>
        /// When set, the builders skip all conversions and fall back to their placeholder values,
        /// while still returning the same row layout.
        /// </summary>
        protected readonly bool _errorOccurred;

        /// <summary>
        /// Each factory instance gets its own instance from the factory method. Every optimal-unit
        /// conversion in this class goes through it: single conversions return a (text, unit) pair,
        /// and paired conversions return (value text, second value text, unit).
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } =
            UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Used only for plain unit changes, here from kW to the unit behind UnitId.Power, before a
        /// value reaches the optimal-unit conversion.
        /// </summary>
        protected IUnitConverter UnitConverter { get; } = UnitConverterFactory.MakeUnitConverter();

        /// <summary>
        /// Built once in the constructor from the same flags and globalization objects, so it
        /// always agrees with this factory's pending and error state.
        /// </summary>
        protected DetailsFactoryHelper Helper { get; }

        /// <summary>
        /// Only stores its arguments and builds the helper. The assignment order matters: Helper
        /// must be created after the fields are set, or it would receive default flags and a null
        /// globalization.
        /// </summary>
        protected DetailFactory([UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] bool isPending, bool errorOccurred, ISizerGlobalization globalization)
        {
            _isPending = isPending;
            _errorOccurred = errorOccurred;
            _globalization = globalization;

            // UnitGlobalization is a property initializer, so it already exists when this line
            // runs and can be handed to the helper.
            Helper = new DetailsFactoryHelper(_globalization, UnitGlobalization, _isPending, _errorOccurred);
        }

        /// <summary>
        /// Gets data of all electrical variables for display.
        /// </summary>
        /// <param name="motorCurrentsForLoads">Specifies the current/power-related load for each duty cycle point.</param>
        /// <returns>A sequence of detail models containing electrical data.</returns>
        public IEnumerable<DetailModel> GetElectricalData(MotorCurrentsForLoads motorCurrentsForLoads) => DetailsFactoryHelper.GetElectricalData(motorCurrentsForLoads, _isPending, _errorOccurred);

        /// <summary>
        /// Gets data of suitability for mechanical brake product for display.
        /// </summary>
        /// <param name="showDetails">Indicates whether detailed data should be shown.</param>
        /// <param name="mechBrakeCatalogData">Provides data for mechanical brake selection.</param>
        /// <param name="brakingDetails">Provides data for braking calculation.</param>
        /// <param name="isMotorDataAvailable">Specifies whether motor data is available.</param>
        /// <param name="isServo">Specifies whether it is a servo or not</param>
        /// <returns>A sequence of detail models for mechanic braking results.</returns>
        public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails, [CanBeNull]MechanicalBrakeCatalogData mechBrakeCatalogData,
            [CanBeNull]BrakingDetails brakingDetails, bool isMotorDataAvailable, bool isServo)
        {
            // Defaults for the seven brake product rows: an empty value and the "ID_NotAvailable"
            // unit key are what the rows show when the guard below fails.
            var holdingTorque = string.Empty;
            var holdingTorqueUnit = "ID_NotAvailable";
            var brakingTorqueOptimal = string.Empty;
            var brakingTorqueOptimalUnit = "ID_NotAvailable";
            var speedReducedBrakingTorque = string.Empty;
            var speedReducedBrakingTorqueOptimal = string.Empty;
            var speedReducedBrakingTorqueOptimalUnit = "ID_NotAvailable";
            var workingCapacityTillReplacement = string.Empty;
            var workingCapacityTillReplacementUnit = "ID_NotAvailable";
            var supplyVoltage = string.Empty;
            var brakeReleaseTime = string.Empty;
            var brakeReleaseTimeUnit = "ID_NotAvailable";
            var breakingDelay = string.Empty;
            var breakingDelayPlusBrakingTime = string.Empty;
            var breakingTimeOptimalUnit = "ID_NotAvailable";
            // Stays empty unless the guard passes, so with no data the release-time row and the
            // braking-time row carry an empty name key.
            var brakingTimeKey = string.Empty;
            var brakingTimeTooltip = string.Empty;
            var brakingTimeTranslationsKey = string.Empty;
            // All five conditions must hold before any catalog or braking field is read. A pending
            // or failed calculation, a missing motor or either object being null leaves every
            // placeholder in place.
            if (!_isPending && !_errorOccurred && isMotorDataAvailable && mechBrakeCatalogData != null && brakingDetails != null)
            {
                // The holding torque is optional in the catalog; without it only this row keeps
                // its placeholder, while the other rows are still filled.
                if (mechBrakeCatalogData.HoldingTorque != null)
                {
                    var holdingTorqueOptimalUnitConversion =
                        UnitGlobalization.ConvertValueToOptimalUnit(mechBrakeCatalogData.HoldingTorque.Value, UnitGroupId.Torque);
                    holdingTorque = holdingTorqueOptimalUnitConversion.Item1;
                    holdingTorqueUnit = holdingTorqueOptimalUnitConversion.Item2;
                }

                // For the stationary torque row the maximum braking torque overrides the nominal
                // one when present. For example, nominal 10 with maximum 12 shows 12; with no
                // maximum it shows 10.
                var brakingTorqueFinal = mechBrakeCatalogData.BrakingTorque;
                if (mechBrakeCatalogData.BrakingTorqueMax != null)
                {
                    brakingTorqueFinal = mechBrakeCatalogData.BrakingTorqueMax.Value;
                }
                var brakingTorqueOptimalUnitConversion =
                        UnitGlobalization.ConvertValueToOptimalUnit(brakingTorqueFinal, UnitGroupId.Torque);
                    brakingTorqueOptimal = brakingTorqueOptimalUnitConversion.Item1;
                    brakingTorqueOptimalUnit = brakingTorqueOptimalUnitConversion.Item2;

                // Converts the speed-derated torque and the nominal catalog torque together so
                // both share one unit. This uses the nominal BrakingTorque, not the maximum chosen
                // above. Item1 becomes the value column, Item2 the comparison column and Item3 the
                // unit.
                var brakingTorqueOptimalUnitDetailedConversion =
                    UnitGlobalization.ConvertValuesToOptimalUnit(brakingDetails.SpeedDeratedBrakingTorque, mechBrakeCatalogData.BrakingTorque, UnitGroupId.Torque);
                speedReducedBrakingTorque = brakingTorqueOptimalUnitDetailedConversion.Item1;
                speedReducedBrakingTorqueOptimal = brakingTorqueOptimalUnitDetailedConversion.Item2;
                speedReducedBrakingTorqueOptimalUnit = brakingTorqueOptimalUnitDetailedConversion.Item3;

                var optimalWorkingCapacityTillReplacementConversion = UnitGlobalization.ConvertValueToOptimalUnit(mechBrakeCatalogData.WorkingCapacityTillReplacement, UnitGroupId.Energy);
                workingCapacityTillReplacement = optimalWorkingCapacityTillReplacementConversion.Item1;
                workingCapacityTillReplacementUnit = optimalWorkingCapacityTillReplacementConversion.Item2;
                supplyVoltage = mechBrakeCatalogData.SupplyVoltageSetup;
                // The total braking time is the sum of the two application times. For example, 12
                // and 8 give 20 in the catalog's time unit; it is then wrapped as SZDouble and
                // paired with the delay so both appear in one unit.
                var brakingTimeSZDouble = mechBrakeCatalogData.BrakeApplicationTime1.Value + mechBrakeCatalogData.BrakeApplicationTime2.Value;
                var optimalBrakingTimeConversion = UnitGlobalization.ConvertValueToOptimalUnit(mechBrakeCatalogData.BrakeReleaseTime, UnitGroupId.Time);
                brakeReleaseTime = optimalBrakingTimeConversion.Item1;
                brakeReleaseTimeUnit = optimalBrakingTimeConversion.Item2;
                // Servo and non-servo motors use different label keys for the release-time row and
                // for the braking-time row set below.
                brakingTimeKey = isServo ? "Sizer_ID_Brake_OpeningTime" : "ID_Brake_DisconnectionTime";
                var optimalBrakingDelayPlusBrakingTimeConversion =
                    UnitGlobalization.ConvertValuesToOptimalUnit(brakingDetails.DelayUntilBrakeApplication, new SZDouble(brakingTimeSZDouble), UnitGroupId.Time);
                breakingDelay = optimalBrakingDelayPlusBrakingTimeConversion.Item1;
                breakingDelayPlusBrakingTime = optimalBrakingDelayPlusBrakingTimeConversion.Item2;
                breakingTimeOptimalUnit = optimalBrakingDelayPlusBrakingTimeConversion.Item3;
                // Only the non-servo label gets a translated tooltip; for servo motors the tooltip
                // stays an empty string.
                if (isServo)
                {
                    brakingTimeTranslationsKey = "Sizer_ID_Brake_ClosingTime";
                }
                else
                {
                    brakingTimeTranslationsKey = "ID_Brake_ApplicationTime";
                    brakingTimeTooltip = _globalization.GetTranslatedText("ID_Brake_ApplicationTime_Tooltip");
                }
            }
            // Always seven rows in this fixed order, whether or not data was available, so the
            // view layout does not change between states. None of them has an icon.
            var result = new ObservableCollection<SuitabilityDetailModel>
            {
                new("Sizer_ID_Brake_HoldingTorqueM4",
                    string.Empty, holdingTorque, holdingTorqueUnit, null, _isPending, showDetails), //Holding torque at brake motor speed M4[Nm]
                new("ID_BrakeTorqueMax", string.Empty,  brakingTorqueOptimal, brakingTorqueOptimalUnit, null, _isPending, showDetails), //Torque when stationary [Nm]
                new("ID_BrakeTorque",  speedReducedBrakingTorque, speedReducedBrakingTorqueOptimal, speedReducedBrakingTorqueOptimalUnit, null, _isPending, showDetails), //Brake torque at brake motor speed [Nm]
                new ("Sizer_ID_Brake_TotalSwitchingWork", string.Empty, workingCapacityTillReplacement, workingCapacityTillReplacementUnit, null, _isPending, showDetails), //Total switching work [Sum]
                new("ID_Brake_PowerSupplyVoltage", string.Empty, supplyVoltage, null, null, _isPending, showDetails), //Brake power supply [Voltage]
                new(brakingTimeKey, string.Empty, brakeReleaseTime, brakeReleaseTimeUnit, null, _isPending, showDetails), //Disconnection Time or Open Time [ms]
                new (brakingTimeTranslationsKey, breakingDelay, breakingDelayPlusBrakingTime, breakingTimeOptimalUnit, null, brakingTimeTooltip, _isPending, showDetails) //Braking Time or closing Time [ms]
            };

            // The ObservableCollection is returned through the IEnumerable signature.
            return result;
        }

        /// <summary>
        /// Gets all relevant data for display of mechanical braking details.
        /// </summary>
        /// <param name="showWithoutMechanics">Indicates whether the motor specified for display has a mechanical brake.</param>
        /// <param name="showDetails">Indicates whether detailed data should be shown.</param>
        /// <param name="dimensioningData">Specifies required dimensioning data.</param>
        /// <param name="isMotorDataAvailable">Specifies whether motor data is given.</param>
        /// <param name="withEmergencyCheck">Specifies whether the mechanical brake check was executed for conventional stopping or emergency stop.</param>
        /// <param name="criticalMoveText">Specifies pause reason text for conventional stopping or emergency stop. Can be null.</param>
        /// <param name="isGeared">Specifies whether the brake is attached to the gearbox or not</param>
        /// <returns>A sequence of detail models containing mechanical braking results.</returns>
        protected IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsDataInternal(bool showWithoutMechanics, bool showDetails,
            [CanBeNull]MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable, bool withEmergencyCheck, string criticalMoveText, bool isGeared)
        {
            // Defaults for the emergency-stop rows. Icons start as Warning icons, but the speed
            // rows drop their icon later whenever their limit text is empty.
            var rotorSpeedAtStartOfBrakeDelay = string.Empty;
            var rspSpeedUnit = string.Empty;
            var rspSpeedUnitRotJ = "ID_NotAvailable";
            var rspSpeedIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Warning);
            // Becomes true only when the rotor-speed check result is Error. It is OR-ed into the
            // row's show-details flag, so an erroring row is shown even when details are
            // collapsed.
            var isRspSpeedCheckNotErrorOrWarning = false;
            var rspSpeedTooltip = _globalization.GetTranslatedText("ID_Brake_RotorSpeedAtStartOfBrakeDelay_Tooltip");

            var rotorSpeedAtBrakeActivation = string.Empty;
            var rraSpeedUnit = string.Empty;
            var rraSpeedUnitRotJ = "ID_NotAvailable";
            var rraSpeedIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Warning);
            var isRraSpeedCheckNotErrorOrWarning = false;
            var rraSpeedTooltip = _globalization.GetTranslatedText("ID_Brake_RotorSpeedAtBrakeActivation_Tooltip");

            var payloadDeceleration = string.Empty;
            var payloadDecelerationUnit = string.Empty;
            var payloadDecelerationUnitRotJ = "ID_NotAvailable";
            // Unlike the other icons this one starts as null, so the deceleration row has no icon
            // unless its check returned Ok, Warning or Error.
            ImageSource? payloadDecelerationIcon = null;
            var isDopCheckNotErrorOrWarning = false;
            var payloadDecelerationTooltip = _globalization.GetTranslatedText("ID_Brake_DecelerationOfPayload_Tooltip");

            var torqueAtGearbox = string.Empty;
            var torqueAtGearboxOptimal = string.Empty;
            var torqueAtGearboxOptimalUnit = "ID_NotAvailable";
            var torqueAtGearboxIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Warning);

            var brakingEnergy = string.Empty;
            var brakingEnergyOptimal = string.Empty;
            var brakingEnergyOptimalUnit = "ID_NotAvailable";
            var brakingEnergyIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Warning);
            var brakingEnergyTooltip = string.Empty;

            var gravTorqueDuration = string.Empty;
            var gravTorqueDurationUnit = "ID_NotAvailable";

            var stoppingDistance = string.Empty;
            var stoppingDistanceUnit = "ID_NotAvailable";
            var stoppingDistanceTooltip = string.Empty;

            var reversalDistance = string.Empty;
            var reversalDistanceUnit = "ID_NotAvailable";
            var reversalDistanceTooltip = string.Empty;
            // The reversal-distance row is appended only when this is set, which requires a
            // positive, finite reversal distance.
            var reversalDistanceVisible = false;

            // Without the emergency check the caller gets an empty collection, not placeholder
            // rows; this return happens before any dimensioning data is touched.
            if (!withEmergencyCheck)
            {
                return new ObservableCollection<SuitabilityDetailModel>();
            }

            // A null dimensioningData, a pending run or an error leaves every row with its
            // default; the critical-move row is still filled from the argument.
            if (!_isPending && !_errorOccurred && dimensioningData != null)
            {
                var checkResult = dimensioningData.MechanicalBrakeCheckResult;
                // Uses the null-conditional operator so a missing check result gives null here and
                // fails the guard below. The later dereferences of checkResult are covered by
                // this, because brakingDetails is non-null only when checkResult is non-null.
                var brakingDetails = dimensioningData.MechanicalBrakeCheckResult?.BrakingDetails;
                var limits = dimensioningData.MechanicalBrakeCheckLimits;
                var status = dimensioningData.MechanicalBrakeCheckStatus;
                var catalogData = dimensioningData.MechanicalBrakeCatalogData;

                // Load data will be filled, if there are no errors and a motor specified
                if (isMotorDataAvailable && catalogData != null && brakingDetails != null && limits != null && status != null)
                {
                    // The speed and its maximum limit are converted together, so both are shown in
                    // one rotational-frequency unit. Item2 (the limit text) goes into the variable
                    // named as a unit, and Item3 (the unit) goes into the RotJ variable.
                    var optimalUnitSpeedConversions = UnitGlobalization.ConvertValuesToOptimalUnit(brakingDetails.RotorSpeedAtStartOfBrakeDelay, limits.MaximumRotorSpeedLimit, UnitGroupId.RotationalFrequency);
                    rotorSpeedAtStartOfBrakeDelay = optimalUnitSpeedConversions.Item1;
                    rspSpeedUnit = optimalUnitSpeedConversions.Item2;
                    rspSpeedUnitRotJ = optimalUnitSpeedConversions.Item3;
                    // With a zero limit the limit column is blanked. This also removes the status
                    // icon, because the row constructor below passes a null icon whenever that
                    // text is empty.
                    if (Compare.Double.IsEqual(limits.MaximumRotorSpeedLimit, 0.0))
                    {
                        // Clear the rotJ conversion, because limit is 0
                        rspSpeedUnit = string.Empty;
                    }
                    rspSpeedIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(status.Ok_RotorSpeedAtBrakeDelay);
                    // Only an Error result forces the row open; Warning does not, unlike the
                    // payload deceleration check further down.
                    isRspSpeedCheckNotErrorOrWarning = status.Ok_RotorSpeedAtBrakeDelay == ValidationResult.Error;

                    optimalUnitSpeedConversions = UnitGlobalization.ConvertValuesToOptimalUnit(brakingDetails.RotorSpeedAtActivation, limits.MaximumRotorSpeedLimit, UnitGroupId.RotationalFrequency);
                    rotorSpeedAtBrakeActivation = optimalUnitSpeedConversions.Item1;
                    rraSpeedUnit = optimalUnitSpeedConversions.Item2;
                    rraSpeedUnitRotJ = optimalUnitSpeedConversions.Item3;
                    rraSpeedIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(status.Ok_RotorSpeedAtBrakeActivation);
                    isRraSpeedCheckNotErrorOrWarning = status.Ok_RotorSpeedAtBrakeActivation == ValidationResult.Error;
                    // Same zero-limit blanking as above. Here it runs after the icon is chosen,
                    // which is harmless because the icon is dropped only when the row is built.
                    if (Compare.Double.IsEqual(limits.MaximumRotorSpeedLimit, 0.0))
                    {
                        // Clear the rotJ conversion, because limit is 0
                        rraSpeedUnit = string.Empty;
                    }
                    // Linear mechanical models show a deceleration unit group and all other models
                    // show an acceleration group. The same model type later picks length or angle
                    // for the distances.
                    var unitGroup = brakingDetails.MechanicalSystemModelType == ModelType.LinearModel
                        ? UnitGroupId.Deceleration
                        : UnitGroupId.Acceleration;
                    // A check with a real result (Ok, Warning or Error) gets a limit column and an
                    // icon. Any other result, such as Unknown, falls to the else branch, which
                    // shows the value alone.
                    if (status.Ok_DecelerationOfPayload == ValidationResult.Warning ||
                        status.Ok_DecelerationOfPayload == ValidationResult.Error ||
                        status.Ok_DecelerationOfPayload == ValidationResult.Ok)
                    {
                        // Both Warning and Error force this row open, whereas the rotor-speed rows
                        // are forced open only by Error.
                        isDopCheckNotErrorOrWarning = status.Ok_DecelerationOfPayload == ValidationResult.Warning ||
                                                      status.Ok_DecelerationOfPayload == ValidationResult.Error;
                        var optimalDecelerationOfPayloadConversion = UnitGlobalization.ConvertValuesToOptimalUnit(brakingDetails.PayloadDeceleration,
                            limits.DecelerationLimit,
                            unitGroup);

                        payloadDeceleration = optimalDecelerationOfPayloadConversion.Item1;
                        payloadDecelerationUnit = optimalDecelerationOfPayloadConversion.Item2;
                        payloadDecelerationUnitRotJ = optimalDecelerationOfPayloadConversion.Item3;
                        payloadDecelerationIcon =
                            new ImageProvider(_globalization).GetDimensioningIcon4Result(status.Ok_DecelerationOfPayload);
                    }
                    else
                    {
                        // Single-value conversion: the unit goes into the unit slot, the limit
                        // column stays empty, and the icon stays null.
                        var optimalDecelerationOfPayloadConversion =
                            UnitGlobalization.ConvertValueToOptimalUnit(
                                brakingDetails.PayloadDeceleration,
                                unitGroup);

                        payloadDeceleration = optimalDecelerationOfPayloadConversion.Item1;
                        payloadDecelerationUnitRotJ = optimalDecelerationOfPayloadConversion.Item2;
                    }

                    // Gearbox torque is computed only for geared drives, and the row's visibility
                    // flag below is isGeared itself, so non-geared drives hide the row.
                    if (isGeared)
                    {
                        var torqueAtGearboxOptimalUnitDetailedConversion =
                            UnitGlobalization.ConvertValuesToOptimalUnit(checkResult.BrakingTorqueAtGearbox, limits.BrakingTorqueAtGearboxLimit, UnitGroupId.Torque);
                        torqueAtGearbox = torqueAtGearboxOptimalUnitDetailedConversion.Item1;
                        torqueAtGearboxOptimal = torqueAtGearboxOptimalUnitDetailedConversion.Item2;
                        torqueAtGearboxOptimalUnit = torqueAtGearboxOptimalUnitDetailedConversion.Item3;
                        torqueAtGearboxIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(status.Ok_BrakingTorqueAtGearboxOutput);
                    }

                    // An infinite braking energy is replaced by zero so the paired conversion can
                    // still choose a unit from the catalog capacity per braking operation. The
                    // value text is then overwritten below.
                    var brakingEnergyToUse = double.IsInfinity(checkResult.BrakingEnergy.Value) ? new SZDouble(0) : checkResult.BrakingEnergy;
                    var optimalBrakingEnergyConversion = UnitGlobalization.ConvertValuesToOptimalUnit(
                        brakingEnergyToUse,
                        catalogData.WorkingCapacityPerBrakingOperation,
                        UnitGroupId.Energy);

                    brakingEnergy = optimalBrakingEnergyConversion.Item1;
                    brakingEnergyOptimal = optimalBrakingEnergyConversion.Item2;
                    brakingEnergyOptimalUnit = optimalBrakingEnergyConversion.Item3;
                    brakingEnergyIcon =
                        new ImageProvider(_globalization).GetDimensioningIcon4Result(status.Ok_BrakingEnergy);
                    brakingEnergyTooltip = _globalization.GetTranslatedText("ID_BrakingEnergy_Tooltip");
                    // The order of the two branches matters. showWithoutMechanics wins over the
                    // infinity case: it blanks only the value and shows the info icon, and the
                    // capacity limit and unit stay in place.
                    if (showWithoutMechanics)
                    {
                        brakingEnergy = string.Empty;
                        brakingEnergyIcon = Desktop.Common.UI.Icons.ImageProvider.StatusInfo20Image;
                    }
                    else if (double.IsInfinity(checkResult.BrakingEnergy.Value))
                    {
                        brakingEnergy = _globalization.GetTranslatedText("ID_NotAvailable");
                        brakingEnergyIcon = null;
                    }

                    // The duration is unavailable either when it is infinite or when the
                    // gravitational torque check failed; in both cases the unit keeps its
                    // "ID_NotAvailable" default.
                    if (double.IsInfinity(brakingDetails.StoppingDuration.Value) ||
                        status.Ok_GravitationalTorque == ValidationResult.Error)
                    {
                        gravTorqueDuration = _globalization.GetTranslatedText("ID_NotAvailable");
                    }
                    else
                    {
                        var optimalConversionStoppingTime = UnitGlobalization.ConvertValueToOptimalUnit(
                        brakingDetails.StoppingDuration,
                        UnitGroupId.Time);
                        gravTorqueDuration = optimalConversionStoppingTime.Item1;
                        gravTorqueDurationUnit = optimalConversionStoppingTime.Item2;
                    }

                    // Linear models measure distances as lengths and others as rotational angles,
                    // matching the acceleration/deceleration choice above.
                    var unitGroupForDistances = brakingDetails.MechanicalSystemModelType == ModelType.LinearModel
                        ? UnitGroupId.GeometricalLength
                        : UnitGroupId.RotationalAngle;

                    // An infinite stopping distance shows translated "not available" text, while
                    // its unit stays at the default key.
                    if (double.IsInfinity(brakingDetails.StoppingDistance.Value))
                    {
                        stoppingDistance = _globalization.GetTranslatedText("ID_NotAvailable");
                    }
                    else
                    {
                        var optimalStoppingDistance = UnitGlobalization.ConvertValueToOptimalUnit(
                        brakingDetails.StoppingDistance,
                        unitGroupForDistances
                        );
                        stoppingDistance = optimalStoppingDistance.Item1;
                        stoppingDistanceUnit = optimalStoppingDistance.Item2;
                    }

                    // The tooltip is set whenever load data was filled, even when the distance
                    // itself is not available.
                    stoppingDistanceTooltip = _globalization.GetTranslatedText("ID_Brake_StoppingDistance_Tooltip");

                    // Zero, negative and infinite reversal distances all leave the row hidden;
                    // only a positive finite value, for example 0.4, makes it appear.
                    if (brakingDetails.ReversalDistance.Value > 0.0)
                    {
                        if (!double.IsInfinity(brakingDetails.ReversalDistance.Value))
                        {
                            var optimalReversalDistance =
                                UnitGlobalization.ConvertValueToOptimalUnit(
                                    brakingDetails.ReversalDistance,
                                    unitGroupForDistances);
                            reversalDistance = optimalReversalDistance.Item1;
                            reversalDistanceUnit = optimalReversalDistance.Item2;
                            reversalDistanceVisible = true;
                            reversalDistanceTooltip = _globalization.GetTranslatedText("ID_Brake_ReversalDistance_Tooltip");
                        }
                    }
                }
            }

            // The critical-move and braking-energy rows are always shown. The gearbox row is shown
            // only for geared drives. Each speed row drops its icon when its limit text is empty,
            // which covers both a zero limit and data that was never filled.
            var result = new ObservableCollection<SuitabilityDetailModel>
            {
                new("Sizer_ID_Brake_CriticalMove", criticalMoveText, string.Empty, null, null, _isPending, true), // Critical movement
                new("ID_Brake_RotorSpeedAtStartOfBrakeSignal", rotorSpeedAtStartOfBrakeDelay, rspSpeedUnit, rspSpeedUnitRotJ,
                    string.IsNullOrEmpty(rspSpeedUnit)?null:rspSpeedIcon,  rspSpeedTooltip, _isPending,  showDetails | isRspSpeedCheckNotErrorOrWarning), // Rotor speed at start of signal
                new("ID_Brake_RotorSpeedAtBrakeActivation", rotorSpeedAtBrakeActivation, rraSpeedUnit, rraSpeedUnitRotJ,
                    string.IsNullOrEmpty(rraSpeedUnit)?null:rraSpeedIcon, rraSpeedTooltip, _isPending, showDetails | isRraSpeedCheckNotErrorOrWarning), // Rotor speed at brake activation
                new("ID_Brake_DecelerationOfPayload", payloadDeceleration, payloadDecelerationUnit, payloadDecelerationUnitRotJ,
                    payloadDecelerationIcon, payloadDecelerationTooltip, _isPending,  showDetails | isDopCheckNotErrorOrWarning), //Deceleration of payload part at brake activation
                new("ID_BrakingTorqueAtGearbox", torqueAtGearbox, torqueAtGearboxOptimal, torqueAtGearboxOptimalUnit,
                    torqueAtGearboxIcon, _isPending,  isGeared), // Braking torque at gearbox
                new("ID_BrakingEnergy", brakingEnergy, brakingEnergyOptimal, brakingEnergyOptimalUnit, brakingEnergyIcon, brakingEnergyTooltip, _isPending, true), //Braking energy
                new("ID_Brake_StoppingDuration", gravTorqueDuration, string.Empty, gravTorqueDurationUnit, null, _isPending, showDetails), //Stopping time
                new("ID_Brake_StoppingDistance", stoppingDistance, string.Empty , stoppingDistanceUnit, null, stoppingDistanceTooltip, _isPending, showDetails) // Distance to stop
            };

            // Appended after the fixed rows, so when present the reversal distance is always the
            // last row.
            if (reversalDistanceVisible)
            {
                result.Add(new("ID_Brake_ReversalDistance", reversalDistance, string.Empty, reversalDistanceUnit, null, reversalDistanceTooltip, _isPending, showDetails)); //Reversal distance
            }

            // The ObservableCollection is returned through the IEnumerable signature.
            return result;
        }

        /// <summary>
        /// Gets data of all inertia related details for motor (and gear if used).
        /// </summary>
        /// <param name="completeDimensioningData">Specifies the complete dimensioning data.</param>
        /// <param name="configChanges">Specifies changes in motor config in relation to a catalog product.</param>
        /// <returns>A sequence of detail models containing inertia related data.</returns>
        protected IEnumerable<SuitabilityDetailModel> GetInertiaData([CanBeNull]MotorCompleteDimensioningData completeDimensioningData, [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]MotorConfigChanges configChanges)
        {
            // Placeholders for the three inertia rows. Because this method uses yield return, none
            // of this code runs until the sequence is enumerated, and it runs again on every
            // enumeration.
            var inertiaRatio = string.Empty;
            var inertiaRatioUnit = "ID_NotAvailable";
            var inertiaOfLoad = string.Empty;
            var inertiaOfLoadUnit = "ID_NotAvailable";
            var internalInertia = string.Empty;
            var internalInertiaUnit = "ID_NotAvailable";
            var internalInertiaChanged = false;
            string? internalInertiaTooltip = null;

            // Each source value is checked for null on its own, so a dimensioning result that has
            // only some of the inertia values still fills those rows.
            if (!_isPending && !_errorOccurred)
            {
                // The null-conditional chain turns a missing complete data set, or missing
                // results, into null, which skips the matching conversion.
                var outputSum = completeDimensioningData?.DimensioningResults?.SumOfExternalInertia;
                var inputSum = completeDimensioningData?.SumOfInternalInertia.Value;
                var inertiaConversion = completeDimensioningData?.DimensioningResults?.InertiaRatio;
                if (inertiaConversion != null)
                {
                    // The raw ratio is rewrapped as SZDouble with 3 as its second argument before
                    // conversion; the load and internal inertia below are rewrapped the same way.
                    var inertiaConversionOut = UnitGlobalization.ConvertValueToOptimalUnit(
                        new SZDouble(inertiaConversion.Value, 3),
                        UnitGroupId.Ratio);
                    inertiaRatio = inertiaConversionOut.Item1;
                    inertiaRatioUnit = inertiaConversionOut.Item2;
                }

                if (outputSum != null)
                {
                    // External and internal inertia are forced into the moment-of-inertia unit
                    // rather than an optimal one, so both rows always share one unit and can be
                    // compared directly.
                    var conversionOut =
                        UnitGlobalization.ConvertValueToUnit(
                            new SZDouble(outputSum.Value, 3),
                            UnitGroupId.MomentOfInertialAreaAndSecondMomentOfArea,
                            UnitId.MomentOfInertia);
                    inertiaOfLoad = conversionOut.Item1;
                    inertiaOfLoadUnit = conversionOut.Item2;
                }

                if (inputSum != null)
                {
                    var conversionIn =
                        UnitGlobalization.ConvertValueToUnit(
                            new SZDouble(inputSum.Value, 3),
                            UnitGroupId.MomentOfInertialAreaAndSecondMomentOfArea,
                            UnitId.MomentOfInertia);
                    internalInertia = conversionIn.Item1;
                    internalInertiaUnit = conversionIn.Item2;
                }

                // Called even when configChanges is null; the null-conditional passes null change
                // info to the helper, which returns the changed-by-config flag and the tooltip
                // text.
                var inertiaChangesTooltip =
                    ModifiedByConfigTooltipHelper.GetChangedByConfigInformationWithUnitConversion(
                        configChanges?.InertiaChangeByConfigInfo, UnitId.MomentOfInertia,
                        UnitGroupId.MomentOfInertialAreaAndSecondMomentOfArea, _globalization, UnitGlobalization);
                internalInertiaChanged = inertiaChangesTooltip.changedByConfig;
                internalInertiaTooltip = inertiaChangesTooltip.tooltip;
            }

            // Three rows, always in this order, each with details collapsed. Only the
            // internal-inertia row carries the config-change tooltip and flag.
            yield return new SuitabilityDetailModel("ID_MotorDetails_InertiaRatio", inertiaRatio, null, inertiaRatioUnit,
                null, _isPending, false);
            yield return new SuitabilityDetailModel("ID_MomentOfInertia_External", inertiaOfLoad, null, inertiaOfLoadUnit,
                null, _isPending, false);
            yield return new SuitabilityDetailModel("ID_MomentOfInertia_Internal", internalInertia, null, internalInertiaUnit,
                null, internalInertiaTooltip, _isPending, false, internalInertiaChanged);
        }

        /// <summary>
        /// Forwards to the shared helper, passing false in the argument where other helper calls
        /// pass the error flag. A null basicData becomes null cooling method and rated temperature
        /// arguments.
        /// </summary>
        protected void AddCoolantTemperature(bool showDetails, ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, [CanBeNull]MotorBasicData? basicData, AmbientConditionsMotor conditions)
        {
            DetailsFactoryHelper.AddCoolantTemperature(showDetails, _isPending, false, suitabilityDetailModel, basicData?.CoolingMethod, basicData?.CoolantTempRated, conditions, _globalization, UnitGlobalization);
        }

        /// <summary>
        /// A null input returns an empty list instead of placeholder rows. Otherwise exactly four
        /// rows are built, and their names are translated text rather than resource keys.
        /// </summary>
        protected IEnumerable<SuitabilityDetailModel> GetRegenerativePowersData([CanBeNull] MotorRegenerativePowers regenerativePowers)
        {
            List<SuitabilityDetailModel> result = new();

            if (regenerativePowers == null)
            {
                return result;
            }

            // With no limit this helper gives the limit column "n/a" and no icon.
            result.Add(
                GetSuitabilityDetailModelWithLimit(_globalization.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration", false),
                    new SZDouble(regenerativePowers.LoadCycleDuration), null, null, UnitGroupId.Time, true));
            // The tooltip variant with a null limit and a null validation result gives an empty
            // limit column and no icon.
            result.Add(
                GetSuitabilityDetailModelWithLimitAndTooltip(_globalization.GetTranslatedText("Sizer_ID_RegenerativeDutyCycleLoad", false),
                    new SZDouble(regenerativePowers.RegenerativeDutyCycle), null, null, UnitGroupId.Dimensionless, _globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip", false), true));
            // Mean power is stored in kW and converted to the base power unit first, so the
            // optimal-unit conversion starts from that unit.
            result.Add(
                GetSuitabilityDetailModelWithLimitAndTooltip(_globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower", false),
                    new SZDouble(UnitConverter.Convert(regenerativePowers.MeanRegenerativePower, UnitId.PowerkW, UnitId.Power)), null, null, UnitGroupId.Power, _globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip", false),
                    true));

            // The fourth row needs its own builder because its name is split around a subscript
            // and it may carry a two-value tooltip.
            var maxRegenerativePowerSuitabilityDetailModel = CreateMaxRegenerativePower(regenerativePowers);
            result.Add(maxRegenerativePowerSuitabilityDetailModel);

            return result;
        }

        /// <summary>
        /// Shows the larger of the load peak and the braking-ramp peak as the maximum regenerative
        /// power, with a Warning icon. A tooltip listing both peaks is added only when a ramp value
        /// exists.
        /// </summary>
        private SuitabilityDetailModel CreateMaxRegenerativePower(MotorRegenerativePowers regenerativePowers)
        {
            var isBrakingRampAvailable = regenerativePowers.MaxRegenerativePowerBrakingRamp.HasValue;
            // A missing ramp counts as 0. For example, load 3.0 with no ramp gives 3.0, load 3.0
            // with ramp 4.5 gives 4.5, and a negative load with no ramp gives 0.
            var maxRegenerativePower = double.Max(regenerativePowers.MaxRegenerativePowerLoad, regenerativePowers.MaxRegenerativePowerBrakingRamp.GetValueOrDefault());

            (var maxRegPowerNameText, var maxRegPowerNameSubscript, var maxRegPowerNameSuffix) = SplitSubScriptedText(_globalization.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower", false));
            string? maxRegPowerTooltip = null;
            if (isBrakingRampAvailable)
            {
                // Both peaks are converted from kW to the base power unit and handed to the
                // tooltip as value/unit-group pairs. The null-forgiving operator relies on the
                // HasValue check above.
                maxRegPowerTooltip = new InfoTooltip(true, "ID_BrakingResistor_MaxBrakingPower_Tooltip",
                    _globalization,
                    new KeyValuePair<SZDouble, UnitGroupId>(
                        new SZDouble(UnitConverter.Convert(regenerativePowers.MaxRegenerativePowerLoad, UnitId.PowerkW, UnitId.Power)),
                        UnitGroupId.Power),
                    new KeyValuePair<SZDouble, UnitGroupId>(new SZDouble(UnitConverter.Convert(regenerativePowers.MaxRegenerativePowerBrakingRamp!.Value, UnitId.PowerkW, UnitId.Power)),
                        UnitGroupId.Power)
                ).TooltipText;
            }

            // With no limit value the row shows the Warning icon but an empty limit column, and
            // the Error-forced expansion never applies here.
            var maxRegenerativePowerSuitabilityDetailModel = GetSuitabilityDetailModelWithLimitAndTooltip(
                maxRegPowerNameText,
                new SZDouble(UnitConverter.Convert(maxRegenerativePower, UnitId.PowerkW, UnitId.Power)),
                null, ValidationResult.Warning,
                UnitGroupId.Power,
                maxRegPowerTooltip,
                true);
            // These are set after construction because the builder takes no subscript or suffix
            // arguments.
            maxRegenerativePowerSuitabilityDetailModel.SuitabilitySubscript = maxRegPowerNameSubscript;
            maxRegenerativePowerSuitabilityDetailModel.SuitabilityNameSuffix = maxRegPowerNameSuffix;
            return maxRegenerativePowerSuitabilityDetailModel;
        }

        /// <summary>
        /// Convenience overload without tooltip; it forwards with a null tooltip and no
        /// changed-by-config flag.
        /// </summary>
        protected SuitabilityDetailModel GetSuitabilityDetailModel(string suitabilityName, SZDouble? inputValue, string unit, bool showDetails)
        {
            return GetSuitabilityDetailModel(suitabilityName, inputValue, unit, showDetails, null);
        }

        /// <summary>
        /// Formats an existing value in the invariant culture using the value's own significant
        /// digits. The value and the unit are passed through as given.
        /// </summary>
        protected SuitabilityDetailModel GetSuitabilityDetailModel(string suitabilityName, SZDouble? inputValue, string? unit, bool showDetails,
            [CanBeNull] string? tooltip, bool changedByConfig = false)
        {
            if (inputValue != null)
            {
                return new SuitabilityDetailModel(
                    suitabilityName,
                    Shared.Common.DomainModel.Commons.Formatting.GuiRelevant.Value2String(inputValue.Value.Value, inputValue.Value.SigDigits, CultureInfo.InvariantCulture),
                    string.Empty,
                    unit,
                    null,
                    tooltip,
                    _isPending,
                    showDetails,
                    changedByConfig);
            }

            // A null value gives an empty value with the "ID_NotAvailable" unit key, whatever unit
            // the caller passed.
            return new SuitabilityDetailModel(suitabilityName, string.Empty, string.Empty, "ID_NotAvailable", null, tooltip, _isPending, showDetails, changedByConfig);
        }

        /// <summary>
        /// Builds a value/limit row. Nulls are replaced by zero only for the conversion, so a
        /// common unit can still be chosen when one side is missing.
        /// </summary>
        protected SuitabilityDetailModel GetSuitabilityDetailModelWithLimit(string suitablityName, SZDouble? value, SZDouble? limitValue, ValidationResult? validationResult, UnitGroupId unit, bool showDetails)
        {
            var unitConversion = UnitGlobalization.ConvertValuesToOptimalUnit(value ?? new SZDouble(0), limitValue ?? new SZDouble(0), unit);
            var normalizedValue = unitConversion.Item1;
            var limit = unitConversion.Item2;
            var outputUnit = unitConversion.Item3;
            // Without a limit the limit column reads "n/a" and no icon is shown, even if a
            // validation result was passed.
            if (limitValue == null)
            {
                return new SuitabilityDetailModel(suitablityName, normalizedValue, "n/a", outputUnit, null, _isPending, showDetails);
            }

            // A limit with no validation result shows the Unknown icon instead of none.
            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult ?? ValidationResult.Unknown);
            // An Error result forces the row open regardless of the caller's showDetails.
            showDetails = validationResult == ValidationResult.Error || showDetails;

            return new SuitabilityDetailModel(suitablityName, normalizedValue, limit, outputUnit, iconPath, _isPending, showDetails);
        }

        /// <summary>
        /// Like the plain limit variant, except that the icon depends only on whether a validation
        /// result exists. With no limit the limit column is empty rather than "n/a".
        /// </summary>
        protected SuitabilityDetailModel GetSuitabilityDetailModelWithLimitAndTooltip(string suitabilityName, SZDouble? value, SZDouble? limitValue, ValidationResult? validationResult, UnitGroupId unit, string? tooltip, bool showDetails)
        {
            var unitConversion = UnitGlobalization.ConvertValuesToOptimalUnit(value ?? new SZDouble(0), limitValue ?? new SZDouble(0), unit);
            var normalizedValue = unitConversion.Item1;
            var limit = unitConversion.Item2;
            var outputUnit = unitConversion.Item3;
            ImageSource? icon = null;
            // The icon is built before the limit check, so a row without a limit can still show a
            // status icon, as the maximum-power row does with Warning.
            if (validationResult != null)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult.Value);
            }

            if (limitValue == null)
            {
                return new SuitabilityDetailModel(suitabilityName, normalizedValue, string.Empty, outputUnit, icon, tooltip, _isPending, showDetails);
            }
            // The Error-forced expansion applies only to rows that have a limit; rows without a
            // limit return earlier with the caller's flag.
            showDetails = validationResult == ValidationResult.Error || showDetails;

            return new SuitabilityDetailModel(suitabilityName, normalizedValue, limit, outputUnit, icon, tooltip, _isPending, showDetails);
        }

        /// <summary>
        /// Splits inputText in 3 parts, text-subscript-suffix. Subscript and suffix can be absent.
        /// Opening and closing tags of subscript will be cleared.
        /// Usage: note that suffix could contain the < sub >nth subscript < /sub > format. If both needed, then the function must be called multiple times.
        /// </summary>
        /// <param name="inputText">Input text</param>
        /// <returns>
        /// Text: part before the first opening tag of subscript. Never null.
        /// Subscript: part between the opening and first closing tag of subscript. Can be null if absent.
        /// Suffix: everyting after the first closing tag of subscript. Can be null if absent.
        /// Will return null, if the input was null.
        /// </returns>
        public static (string? Text, string? Subscript, string? Suffix) SplitSubScriptedText(string? inputText)
        {
            // Walks the text once for the first opening tag and once for the first closing tag.
            // For example, "P<sub>max</sub> load" yields ("P", "max", " load").
            var subscriptText = null as string;
            var textAfterSubscript = null as string;
            var openingTag = "<sub>";
            var closingTag = "</sub>";

            // A null input returns three nulls, so the "never null" text part holds only for
            // non-null input.
            if (inputText == null)
            {
                return (null, null, null);
            }

            var subscriptStart = inputText.IndexOf(openingTag, StringComparison.InvariantCulture);
            // Text with no opening tag comes back whole, with both the subscript and the suffix
            // null.
            if (subscriptStart < 0)
            {
                return (inputText, null, null);
            }

            var textBeforeSubscript = inputText.Substring(0, subscriptStart);
            // The closing tag is searched from the start of the string, not from after the opening
            // tag. If no closing tag is found, the result is -1 and only the text before the
            // opening tag is returned; the rest is dropped.
            var subscriptEnd = inputText.IndexOf(closingTag, StringComparison.InvariantCulture);
            if (subscriptEnd > 0)
            {
                // Moves the start past the opening tag. In the example, the tag is found at index
                // 1, so the start moves to 6; the closing tag at 9 gives a length of 3, which
                // extracts "max".
                subscriptStart += openingTag.Length;
                var subscriptLength = subscriptEnd - subscriptStart;
                subscriptText = inputText.Substring(subscriptStart, subscriptLength);
                // The suffix starts right after the closing tag, at 15 in the example. When the
                // tag ends the string, the suffix stays null instead of becoming an empty string.
                var suffixStart = subscriptEnd + closingTag.Length;
                if (suffixStart < inputText.Length)
                {
                    textAfterSubscript = inputText.Substring(suffixStart);
                }
            }

            // The suffix may contain further subscript tags, which are left untouched, so callers
            // needing them must split again.
            return (textBeforeSubscript, subscriptText, textAfterSubscript);
        }

        /// <summary>
        /// Gets detail data for motor operation points.
        /// </summary>
        /// <returns>A sequence of detail models for the operation points.</returns>
        [NotNull]public abstract IEnumerable<DetailModel> GetMotorOperationsPoints();

        /// <summary>
        /// Gets motor operating frequency.
        /// </summary>
        /// <returns>Motor operating frequency detail model.</returns>
        [CanBeNull]public abstract DetailModel GetOperatingFrequency();

        /// <summary>
        /// Gets field weakening factor data.
        /// </summary>
        /// <returns>Field factor weakening detail model.</returns>
        [CanBeNull]public abstract DetailModel GetFieldWeakeningFactor();

        /// <summary>
        /// Gets suitability detail data.
        /// </summary>
        /// <param name="showDetails">Indicates whether detailed data should be shown.</param>
        /// <returns>A sequence of suitability detail models.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails);

        /// <summary>
        /// Gets inertia data for motor or motor + gear.
        /// </summary>
        /// <returns>A sequence of suitability detail models containing inertia date.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetInertiaData();

        /// <summary>
        /// Gets data for suitability rated power.
        /// </summary>
        /// <returns>A sequence of suitability detail models.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData();

        /// <summary>
        /// Gets data for suitability rated converter power.
        /// </summary>
        /// <returns>A sequence of suitability detail models.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData();

        /// <summary>
        /// Gets data of suitability for mechanical brake.
        /// </summary>
        /// <param name="show">Indicates whether the motor specified for display has a mechanical brake.</param>
        /// <param name="withEmergencyStopCheck">Specifies whether the dimensioning method belongs to emergency stop or not.</param>
        /// <returns>A sequence of suitability detail models for the mechanical braking results.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyStopCheck);

        /// <summary>
        /// Gets all relevant data for display of mechanical braking details.
        /// </summary>
        /// <param name="showWithoutMechanics">Indicates whether the motor specified for display has a mechanical brake.</param>
        /// <param name="showDetails">Indicates whether detailed data should be shown.</param>
        /// <param name="dimensioningData">Specifies required dimensioning data.</param>
        /// <param name="isMotorDataAvailable">Specifies whether motor data is given.</param>
        /// <param name="withEmergencyCheck">Specifies whether the mechanical brake check was executed for conventional stopping or emergency stop.</param>
        /// <param name="criticalMoveText">Specifies pause reason text for conventional stopping or emergency stop. Can be null.</param>
        /// <returns>A sequence of detail models for mechanic braking results.</returns>
        [NotNull]public abstract IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, [CanBeNull]MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable, bool withEmergencyCheck, string criticalMoveText);
    }
}
