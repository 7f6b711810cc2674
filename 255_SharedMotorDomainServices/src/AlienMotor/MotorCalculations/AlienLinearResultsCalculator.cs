/*
 * Turns one linear motor's stored data into sizing results: forces at the base and overload
 * points, the required output frequency, the velocities reachable at fixed induced-voltage levels,
 * currents and a set of check results. The constructor copies the general data values once, and
 * the calculations read those copies instead of ProductData.GeneralData. CalculateCurrents and
 * GetCheckStatus take the results of CalculateOperatingPoints and CalculateAvailableValues as
 * inputs, so those two run first. Absent nullable values in the data give null or Unknown results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.FrequencyCalculations;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    /// <summary>
    /// Each instance is tied to one product data object. Clone builds a new instance from the same
    /// ProductData, so the copy reads GeneralData again instead of copying the values cached below.
    /// </summary>
    public class AlienLinearResultsCalculator : IAlienMotorResultsCalculator, ICloneable<IAlienMotorResultsCalculator>
    {
        protected AlienMotorProductData ProductData { get; }

        private SZDouble? RatedPower { get; }
        private SZDouble? RatedCurrent { get; }
        private SZDouble? MaxCurrent { get; }

        private SZDouble? StrandResistance { get; }
        private SZDouble? RatedForce { get; }
        private SZDouble? MaxForce { get; }
        private SZDouble? ThermalStaticForce { get; }

        private SZDouble? VelocityAtFrated { get; }
        private SZDouble? VelocityAtFmax { get; }
        private SZDouble? MaxVelocity { get; }

        public AlienLinearResultsCalculator(AlienMotorProductData productData)
        {
            // A null argument fails here, so later methods can dereference ProductData without
            // checking it.
            ProductData = productData ?? throw new ArgumentNullException(nameof(productData));
            RatedPower = productData.GeneralData.RatedPower;
            RatedCurrent = productData.GeneralData.RatedCurrent;
            MaxCurrent = productData.GeneralData.MaxCurrent;
            StrandResistance = productData.GeneralData.StrandResistance;
            RatedForce = productData.GeneralData.RatedForce;
            MaxForce = productData.GeneralData.MaxForce;
            ThermalStaticForce = productData.GeneralData.ThermalStaticForce;
            VelocityAtFrated = productData.GeneralData.VelocityAtFrated;
            VelocityAtFmax = productData.GeneralData.VelocityAtFmax;
            MaxVelocity = productData.GeneralData.MaxVelocity;
        }

        public IAlienMotorResultsCalculator Clone()
        {
            return new AlienLinearResultsCalculator(ProductData);
        }


        //Properties
        private List<SZDouble?> MyMotorData => new List<SZDouble?>
        {
            RatedPower,
            RatedCurrent,
            MaxCurrent,
            StrandResistance,
            RatedForce,
            MaxForce,
            ThermalStaticForce,
            VelocityAtFrated,
            VelocityAtFmax,
            MaxVelocity
        };

        /// <summary>
        /// Each missing input leaves only its own result null. The required speed is passed through
        /// unchanged as the fourth value.
        /// </summary>
        public AlienMotorOperatingPoints CalculateOperatingPoints(AlienMotorApplicationRequirements applicationRequirements,
            bool isFrequencyFeatureActive)
        {
            // With RatedForce 1000 N, a base-load factor of 0.8 and an overload factor of 1.5, the
            // points are 800 N and 1500 N.
            var workLoadInNBaseload = CalculateBaseloadForce(applicationRequirements);
            var workLoadInNOverload = CalculateOverloadForce(applicationRequirements);
            var outputFrequency = CalculateOutputFrequency(applicationRequirements, ProductData.OutputPulseFrequencyData, isFrequencyFeatureActive);

            return new AlienMotorOperatingPoints(workLoadInNBaseload,
                workLoadInNOverload,
                outputFrequency,
                applicationRequirements.MaxRequiredWorkSpeed?.Value);
        }

        /// <summary>
        /// The usable work speed starts at MaxVelocity. When the induced-voltage flag is on and a
        /// linear voltage constant exists, it drops to the 2000 V velocity if that is lower;
        /// otherwise both voltage-based velocities stay null.
        /// </summary>
        public AlienMotorAvailableValues CalculateAvailableValues(bool isMaxInducedVoltageFeatureActive)
        {
            double? maxVelocity4th822kV = null;
            double? maxVelocity4th2000kV = null;
            double? maxWorkSpeedAvailable = MaxVelocity?.Value;

            if (isMaxInducedVoltageFeatureActive &&
                ProductData.MaxInducedVoltageData.VoltageConstantLinear.HasValue)
            {
                const double voltage = 820;
                maxVelocity4th822kV = CalculateVelocityForVoltage(voltage,
                    ProductData.MaxInducedVoltageData.VoltageConstantLinear.Value.Value);
                const double voltage2 = 2000;
                maxVelocity4th2000kV = CalculateVelocityForVoltage(voltage2,
                    ProductData.MaxInducedVoltageData.VoltageConstantLinear.Value.Value);
                // A missing MaxVelocity counts as unlimited, so the 2000 V velocity alone sets the
                // cap. For example, MaxVelocity 900 and a 2000 V velocity of 848.5 give 848.5.
                maxWorkSpeedAvailable = Math.Min(maxWorkSpeedAvailable ?? double.MaxValue, maxVelocity4th2000kV.Value);
            }

            return new AlienMotorAvailableValues(maxVelocity4th822kV,
                maxVelocity4th2000kV,
                maxWorkSpeedAvailable,
                MaxForce?.Value);
        }

        /// <summary>
        /// Rated and max force and rated and max current must all be present; if any one is
        /// missing, every current is null. The third value is fixed at 0, the slot the rotary
        /// asynchronous calculator fills with an extrapolated overload current.
        /// </summary>
        public AlienMotorCurrents CalculateCurrents(AlienMotorOperatingPoints operatingPoints)
        {
            if (RatedForce == null || MaxForce == null || RatedCurrent == null || MaxCurrent == null)
            {
                return new AlienMotorCurrents(null, null, null, null);
            }

            var calculator = new AlienMotorCurrentCalculator(RatedForce.Value.Value, RatedCurrent.Value.Value, MaxForce.Value.Value, MaxCurrent.Value.Value);

            // A negative load point gives a negative current, because the calculator looks up its
            // constant by magnitude but divides the signed load.
            var baseloadCurrent = calculator.CalculateCurrent(operatingPoints.BaseLoadPoint);
            var overloadCurrent = calculator.CalculateCurrent(operatingPoints.OverloadPoint);

            return new AlienMotorCurrents(baseloadCurrent, overloadCurrent, 0, null);
        }

        /// <summary>
        /// The force check compares the relevant work load with MaxForce. The speed check compares
        /// the required speed with MaxWorkSpeedAvailable, and the voltage check compares
        /// MaxVelocity with MaxWorkSpeedWith2kV, where a failure only warns. The last two slots are
        /// always Unknown.
        /// </summary>
        public AlienMotorDimensioningStatus GetCheckStatus(ActiveFeatureInfo activeFeatureInfo,
            AlienMotorApplicationRequirements appRequirements,
            AlienMotorOperatingPoints operatingPoints,
            AlienMotorAvailableValues availableValues)
        {
            var motorDataCompleteness = CheckMotorDataCompleteness(activeFeatureInfo, ProductData);
            var loadDataCompleteness = AlienMotorCommonChecks.CheckLoadDataCompleteness(activeFeatureInfo, appRequirements);
            var forceCheck = AlienMotorCommonChecks.ValueCheck(operatingPoints.RelevantWorkLoad4MaxWorkLoadCheck,
                MaxForce?.Value);
            var speedCheck = AlienMotorCommonChecks.CheckMaxSpeed(activeFeatureInfo, appRequirements.MaxRequiredWorkSpeed?.Value,
                availableValues.MaxWorkSpeedAvailable);
            var voltageCheck = AlienMotorCommonChecks.CheckVoltage2kVLimit(activeFeatureInfo, MaxVelocity?.Value,
                availableValues.MaxWorkSpeedWith2kV);

            return new AlienMotorDimensioningStatus(motorDataCompleteness,
                loadDataCompleteness,
                forceCheck,
                speedCheck,
                voltageCheck,
                ValidationResult.Unknown,
                ValidationResult.Unknown);
        }

        public bool IsMotorDataComplete(ActiveFeatureInfo activeFeatureInfo)
        {
            return CheckMotorDataCompleteness(activeFeatureInfo, ProductData) ==
                   ValidationResult.Ok;
        }

        /// <summary>
        /// Null when either the factor or RatedForce is missing. No range is enforced, so a zero or
        /// negative factor goes straight into the product. The overload force follows the same
        /// rule.
        /// </summary>
        private double? CalculateBaseloadForce(AlienMotorApplicationRequirements applicationRequirements)
        {
            if (applicationRequirements.BaseloadWorkloadFactor == null)
            {
                return null;
            }

            if (RatedForce == null)
            {
                return null;
            }

            return RatedForce.Value.Value * applicationRequirements.BaseloadWorkloadFactor.Value.Value;
        }

        private double? CalculateOverloadForce(AlienMotorApplicationRequirements applicationRequirements)
        {
            if (applicationRequirements.OverloadWorkloadFactor == null)
            {
                return null;
            }

            if (RatedForce == null)
            {
                return null;
            }

            return RatedForce.Value.Value * applicationRequirements.OverloadWorkloadFactor.Value.Value;
        }

        /// <summary>
        /// Null unless the feature is on and both the required speed and the pole pitch are
        /// present.
        /// </summary>
        private double? CalculateOutputFrequency(AlienMotorApplicationRequirements applicationRequirements,
            AlienMotorOutputPulseFrequencyData frequencyData,
            bool isFrequencyFeatureActive)
        {
            if (!isFrequencyFeatureActive)
            {
                return null;
            }

            if (applicationRequirements.MaxRequiredWorkSpeed == null)
            {
                return null;
            }

            if (frequencyData.PolePitch == null)
            {
                return null;
            }

            return FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(applicationRequirements.MaxRequiredWorkSpeed.Value.Value, frequencyData.PolePitch.Value.Value);
        }

        /// <summary>
        /// Divides the voltage by the constant times √2 and scales the result by 60. For example,
        /// 2000 V with a constant of 100 gives 2000 / 141.42 × 60 ≈ 848.5. A zero constant gives
        /// infinity in double arithmetic.
        /// </summary>
        private double CalculateVelocityForVoltage(double voltage, double voltageConstant)
        {
            return voltage / (voltageConstant * Math.Sqrt(2)) * 60;
        }

        /// <summary>
        /// MyMotorData yields a fresh ten-value list, and feature-specific values are appended to
        /// it. Missing order or connection data returns Error before the parameters count;
        /// otherwise any null parameter gives Error. The connection check is the static one on the
        /// rotary base calculator.
        /// </summary>
        internal ValidationResult CheckMotorDataCompleteness(ActiveFeatureInfo activeFeatureInfo,
            AlienMotorProductData productData)
        {
            var values = new List<SZDouble?>(MyMotorData);

            if (activeFeatureInfo.IsOutputPulseFrequencyFeatureActive())
            {
                values.Add(productData.OutputPulseFrequencyData.PolePitch);
            }

            if (activeFeatureInfo.IsSpeedLimitFeatureActive())
            {
                values.Add(productData.MaxInducedVoltageData.VoltageConstantLinear);
            }

            var isConnectionDataComplete =
                AlienRotaryBaseResultsCalculator.IsConnectionDataComplete(activeFeatureInfo, productData.ConnectionData);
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
