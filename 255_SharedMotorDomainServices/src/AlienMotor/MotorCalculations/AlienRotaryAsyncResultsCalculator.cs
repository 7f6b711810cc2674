/*
 * Results calculator for rotary asynchronous motors. It inherits RatedSpeed, MaxSpeed, MaxTorque,
 * MyMotorData and the torque, current and check helpers from AlienRotaryBaseResultsCalculator. On
 * top of that it requires efficiency, computes the output frequency from rated frequency, pole
 * count and rated speed, and reports no voltage-limited speeds. GetCheckStatus hands all inputs to
 * the inherited DoAllChecks.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    public class AlienRotaryAsyncResultsCalculator : AlienRotaryBaseResultsCalculator, IAlienMotorResultsCalculator, ICloneable<IAlienMotorResultsCalculator>
    {
        /// <summary>
        /// Read with a null-conditional operator, so null product data leaves it null. It is added
        /// to the required parameters in the completeness check below.
        /// </summary>
        private SZDouble? Efficiency { get; }

        public AlienRotaryAsyncResultsCalculator(AlienMotorProductData productData, IMotorEncoderSafetyChecks encoderSafetyChecks) : base(productData, encoderSafetyChecks)
        {
            Efficiency = productData?.GeneralData.Efficiency;
        }

        /// <summary>
        /// Explicit interface implementation, called through an
        /// ICloneable&lt;IAlienMotorResultsCalculator&gt; reference. The copy is rebuilt from the
        /// same product data and encoder safety checks.
        /// </summary>
        IAlienMotorResultsCalculator ICloneable<IAlienMotorResultsCalculator>.Clone()
        {
            return new AlienRotaryAsyncResultsCalculator(ProductData, EncoderSafetyChecks);
        }

        public AlienMotorOperatingPoints CalculateOperatingPoints(AlienMotorApplicationRequirements applicationRequirements,
            bool isFrequencyFeatureActive)
        {
            var workLoadInNmBaseload = CalculateBaseloadTorque(applicationRequirements);
            var workLoadInNmOverload = CalculateOverloadTorque(applicationRequirements);
            var outputFrequency = CalculateOutputFrequency(applicationRequirements, ProductData.OutputPulseFrequencyData, isFrequencyFeatureActive);

            return new AlienMotorOperatingPoints(workLoadInNmBaseload,
                workLoadInNmOverload,
                outputFrequency,
                applicationRequirements.MaxRequiredWorkSpeed?.Value);
        }

        /// <summary>
        /// The induced-voltage flag is ignored here. Both voltage-limited speeds are null, and the
        /// available speed and load are MaxSpeed and MaxTorque as they stand.
        /// </summary>
        public AlienMotorAvailableValues CalculateAvailableValues(bool isMaxInducedVoltageFeatureActive)
        {
            return new AlienMotorAvailableValues(null, null, MaxSpeed?.Value, MaxTorque?.Value);
        }

        public AlienMotorCurrents CalculateCurrents(AlienMotorOperatingPoints operatingPoints)
        {
            // The third tuple value goes into the slot that the linear calculator fixes at 0.
            var (baseloadCurrent, overloadCurrent, extrapolatedOverloadCurrent) =
                CalculateCurrents(operatingPoints.BaseLoadPoint, operatingPoints.OverloadPoint);

            return new AlienMotorCurrents(baseloadCurrent, overloadCurrent, extrapolatedOverloadCurrent, null);
        }

        public AlienMotorDimensioningStatus GetCheckStatus(ActiveFeatureInfo activeFeatureInfo,
            AlienMotorApplicationRequirements appRequirements,
            AlienMotorOperatingPoints operatingPoints,
            AlienMotorAvailableValues availableValues)
        {
            return DoAllChecks(activeFeatureInfo, ProductData, appRequirements, operatingPoints, availableValues);
        }

        /// <summary>
        /// Null unless the feature is on and the required speed, rated frequency, pole count and
        /// RatedSpeed are all present. Convert.ToInt32 rounds a fractional pole count to the
        /// nearest integer, with ties going to the even value, rather than truncating.
        /// </summary>
        private double? CalculateOutputFrequency(AlienMotorApplicationRequirements applicationRequirements,
            AlienMotorOutputPulseFrequencyData frequencyData,
            bool isOutputPulseFrequenceFeatureActive)
        {
            if (!isOutputPulseFrequenceFeatureActive)
            {
                return null;
            }

            if (applicationRequirements.MaxRequiredWorkSpeed == null)
            {
                return null;
            }

            if (frequencyData.RatedFrequency == null || frequencyData.PoleCount == null || RatedSpeed == null)
            {
                return null;
            }

            return FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(MotorTechnology.Asynchronous,
                applicationRequirements.MaxRequiredWorkSpeed.Value.Value,
                frequencyData.RatedFrequency,
                Convert.ToInt32(frequencyData.PoleCount.Value.Value),
                RatedSpeed.Value);
        }

        /// <summary>
        /// Extends the inherited parameter list with Efficiency. It adds pole count and rated
        /// frequency when the output pulse frequency feature is on, and the rotary voltage constant
        /// when the speed limit feature is on. Missing order or connection data returns Error
        /// first; otherwise any null parameter gives Error.
        /// </summary>
        internal override ValidationResult CheckMotorDataCompleteness(ActiveFeatureInfo activeFeatureInfo,
            AlienMotorProductData productData)
        {
            var values = new List<SZDouble?>(MyMotorData);
            values.Add(Efficiency);

            if (activeFeatureInfo.IsOutputPulseFrequencyFeatureActive())
            {
                values.Add(productData.OutputPulseFrequencyData.PoleCount);
                values.Add(productData.OutputPulseFrequencyData.RatedFrequency);
            }

            if (activeFeatureInfo.IsSpeedLimitFeatureActive())
            {
                values.Add(productData.MaxInducedVoltageData.VoltageConstantRotary);
            }

            var isConnectionDataComplete =
                IsConnectionDataComplete(activeFeatureInfo, productData.ConnectionData);
            var isMotorOrderDataComplete = AlienMotorCommonChecks.AreMotorOrderDataComplete(productData.OrderData);
            var motorParameterCompleteness =
                values.Any(x => !x.HasValue) ? ValidationResult.Error : ValidationResult.Ok;

            if (!isMotorOrderDataComplete || !isConnectionDataComplete)
            {
                return ValidationResult.Error;
            }

            return motorParameterCompleteness;
        }
    }
}
