/*
 * Calculates results for a rotary synchronous alien motor on top of the rotary base calculator.
 * Besides the shared ratings it also reads stall current, strand resistance and static torque from
 * the product data. Callers pass application requirements to CalculateOperatingPoints; the
 * resulting operating points feed CalculateCurrents and, together with CalculateAvailableValues,
 * GetCheckStatus. The speed limits come from the rotary voltage constant, and the output frequency
 * from the synchronous frequency calculation. The completeness rule here requires the
 * synchronous-specific values plus feature-dependent extras, alongside complete connection and
 * order data.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    /// <summary>
    /// Implements the alien-motor calculator contract for synchronous rotary motors and can be
    /// cloned through ICloneable.
    /// </summary>
    public class AlienRotarySyncResultsCalculator : AlienRotaryBaseResultsCalculator, IAlienMotorResultsCalculator, ICloneable<IAlienMotorResultsCalculator>
    {

        #region properties
        /// <summary>
        /// Synchronous-only nameplate values, also required by the completeness check below.
        /// </summary>
        private SZDouble? StallCurrent { get; }
        private SZDouble? StrandResistance { get; }
        private SZDouble? StaticTorque { get; }
        #endregion

        #region public methods
        /// <summary>
        /// The base constructor runs first and throws on a null productData, so the
        /// null-conditional reads below only run with a non-null object.
        /// </summary>
        public AlienRotarySyncResultsCalculator(AlienMotorProductData? productData, IMotorEncoderSafetyChecks encoderSafetyChecks) : base(productData, encoderSafetyChecks)
        {
            StallCurrent = productData?.GeneralData.StallCurrent;
            StrandResistance = productData?.GeneralData.StrandResistance;
            StaticTorque = productData?.GeneralData.StaticTorque;
        }

        /// <summary>
        /// The clone receives the same product data and encoder-check object references, so it is a
        /// fresh calculator over shared inputs.
        /// </summary>
        IAlienMotorResultsCalculator ICloneable<IAlienMotorResultsCalculator>.Clone()
        {
            return new AlienRotarySyncResultsCalculator(ProductData, EncoderSafetyChecks);
        }
        /// <summary>
        /// Each element may be null independently: torques need a workload factor and rated torque,
        /// while frequency needs the feature, a required speed and a pole count.
        /// </summary>
        public AlienMotorOperatingPoints CalculateOperatingPoints(AlienMotorApplicationRequirements applicationRequirements, bool isFrequencyFeatureActive)
        {
            var baseload = CalculateBaseloadTorque(applicationRequirements);
            var overload = CalculateOverloadTorque(applicationRequirements);
            var outputFrequency = CalculateOutputFrequency(applicationRequirements, ProductData.OutputPulseFrequencyData, isFrequencyFeatureActive);
            // The overload torque is what is handed on as the torque for the maximum speed check.
            var torque4MaxNCheck = overload;
            return new AlienMotorOperatingPoints(
                                                 baseload,
                                                 torque4MaxNCheck,
                                                 outputFrequency,
                                                 applicationRequirements.MaxRequiredWorkSpeed?.Value
                                                );
        }

        /// <summary>
        /// Without the feature or a rotary voltage constant, both speed limits stay null and the
        /// available maximum speed is just the rated MaxSpeed, possibly null.
        /// </summary>
        public AlienMotorAvailableValues CalculateAvailableValues(bool isMaxInducedVoltageFeatureActive)
        {
            double? speedLimitByInducedVoltage = null;
            double? speedLimitByOutputFrequency = null;
            double? maxSpeedAvailable = MaxSpeed?.Value;
            if (isMaxInducedVoltageFeatureActive &&
                    ProductData.MaxInducedVoltageData.VoltageConstantRotary is not null)
            {
                const double inducedVoltageLimit = 820; // [V]
                // Speed = voltage × 1000 / (constant × √2); e.g. with a constant of 100, 820 V
                // gives 820000 / 141.42 ≈ 5798.
                speedLimitByInducedVoltage = CalculateSpeedForVoltage(inducedVoltageLimit, ProductData.MaxInducedVoltageData.VoltageConstantRotary!.Value.Value);

                const double outputFrequencyLimit = 2000;
                // Same formula applied to 2000; with a constant of 100 this gives about 14142.
                speedLimitByOutputFrequency = CalculateSpeedForVoltage(outputFrequencyLimit, ProductData.MaxInducedVoltageData.VoltageConstantRotary!.Value.Value);

                // Only the second limit caps the available speed: MaxSpeed 6000 with a limit of
                // 14142 stays 6000, and a missing MaxSpeed takes the limit itself.
                maxSpeedAvailable = maxSpeedAvailable.HasValue ? Math.Min(maxSpeedAvailable.Value, speedLimitByOutputFrequency!.Value) : speedLimitByOutputFrequency!.Value;
            }

            return new AlienMotorAvailableValues(
                                                 speedLimitByInducedVoltage,
                                                 speedLimitByOutputFrequency,
                                                 maxSpeedAvailable,
                                                 MaxTorque?.Value
                                                 );
        }

        /// <summary>
        /// Wraps the base tuple result and adds the stall current from the product data, which
        /// needs no operating point.
        /// </summary>
        public AlienMotorCurrents CalculateCurrents(AlienMotorOperatingPoints operatingPoints)
        {
            var (baseLoadCurrent, overLoadCurrent, lastCallCurrent) = CalculateCurrents(operatingPoints.BaseLoadPoint, operatingPoints.OverloadPoint);

            return new AlienMotorCurrents(
                                          baseLoadCurrent, overLoadCurrent, lastCallCurrent, StallCurrent?.Value
                                         );
        }


        /// <summary>
        /// Always checks this instance's ProductData against the supplied requirements, operating
        /// points and available values.
        /// </summary>
        public AlienMotorDimensioningStatus GetCheckStatus(ActiveFeatureInfo activeFeatureInfo, AlienMotorApplicationRequirements appRequirements
                                                                            , AlienMotorOperatingPoints operatingPoints
                                                                            , AlienMotorAvailableValues availableValues)
        {
            return DoAllChecks(activeFeatureInfo, ProductData, appRequirements, operatingPoints, availableValues);
        }
        #endregion
        #region private methods
        /// <summary>
        /// Returns null if the frequency feature is off, no maximum required work speed is set, or
        /// the pole count is missing.
        /// </summary>
        private double? CalculateOutputFrequency(AlienMotorApplicationRequirements applicationRequirements, AlienMotorOutputPulseFrequencyData frequencyData, bool isFrequencyFeatureActive)
        {
            if (!isFrequencyFeatureActive)
            {
                return null;
            }
            if (!applicationRequirements.MaxRequiredWorkSpeed.HasValue)
            {
                return null;
            }
            if (!frequencyData.PoleCount.HasValue)
            {
                return null;
            }

            // The pole count is converted with Convert.ToInt32, which rounds a fractional value to
            // the nearest integer, and a missing rated speed is passed as the default SZDouble.
            return FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                              MotorTechnology.Synchron
                                                                            , applicationRequirements.MaxRequiredWorkSpeed.Value.Value
                                                                            , frequencyData.RatedFrequency
                                                                            , Convert.ToInt32(frequencyData.PoleCount.Value.Value)
                                                                            , RatedSpeed.GetValueOrDefault());
        }

        /// <summary>
        /// Shared by both speed limits in CalculateAvailableValues; a zero voltage constant would
        /// divide by zero.
        /// </summary>
        private double CalculateSpeedForVoltage(double voltage, double voltageConstant)
        {
            return (voltage * 1000) / (voltageConstant * Math.Sqrt(2));
        }

        /// <summary>
        /// The list starts from a fresh copy of the base ratings plus the three synchronous values;
        /// any null entry marks motor data as Error.
        /// </summary>
        internal override ValidationResult CheckMotorDataCompleteness(ActiveFeatureInfo activeFeatureInfo, AlienMotorProductData productData)
        {
            var motorDataCheckList = new List<SZDouble?>(MyMotorData)
            {
                StallCurrent,
                StrandResistance,
                StaticTorque
            };

            // The pole count is only required when the output pulse frequency feature is active.
            if (activeFeatureInfo.IsOutputPulseFrequencyFeatureActive())
            {
                motorDataCheckList.Add(productData.OutputPulseFrequencyData.PoleCount);
            }
            // The voltage constant is only required when the speed limit feature is active.
            if (activeFeatureInfo.IsSpeedLimitFeatureActive())
            {
                motorDataCheckList.Add(productData.MaxInducedVoltageData.VoltageConstantRotary);
            }

            // Connection completeness depends on which connection features are active, as decided
            // by the base helper.
            var connectionDataCompleted = IsConnectionDataComplete(activeFeatureInfo, productData.ConnectionData);

            var orderDataCompleted = AlienMotorCommonChecks.AreMotorOrderDataComplete(productData.OrderData);

            var motorDataCompleted = motorDataCheckList.Any(x => x == null) ? ValidationResult.Error : ValidationResult.Ok;

            //check the connection data and the order data
            if (!(connectionDataCompleted && orderDataCompleted))
            {
                // Incomplete connection or order data returns Error even when every listed motor
                // value is present.
                return ValidationResult.Error;
            }
            // Reached only with complete connection and order data, so the result rests solely on
            // the null check of the listed values.
            return motorDataCompleted;
        }
        #endregion
    }
}
