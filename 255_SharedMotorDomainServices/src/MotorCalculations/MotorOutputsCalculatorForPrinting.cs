/*
 * Converts a load segment, given at the gearbox output, to the values seen at the motor shaft for
 * printed results. The segment method checks that motor data is present, works out the motor
 * inertia including brake and configuration, and runs the point method once for the start and once
 * for the end of the segment. The point method reflects speed, acceleration, torques and load
 * inertia through the gearbox and optional adapter, adds the acceleration torque of gears and
 * motor, and asks for the supply frequency needed at the resulting motor speed.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorOutputsCalculatorForPrinting
    {
        public static SegmentLoadDataOnMotorOutput? CalculateMotorOutputSegment(LoadSegment loadSegment, double? additionalInertiaMotorSide, MotorProducts motorProducts, MotorConfigurationConsequences? motorConfigurationConsequences, MechanicalBrakeProductData? mechanicalBrakeProductData, bool isGearMotor, bool isAdapterGearedMotor)
        {
            // No output is produced without a segment, a motor with basic data, and operational
            // data, since both point calculations read rated speed and frequency from the
            // operational data.
            if (loadSegment is null || motorProducts?.Motor?.BasicData is null || !motorProducts.Motor.IsOperationalDataAvailable)
            {
                return null;
            }

            var additionalInertiaMotorSideValue = additionalInertiaMotorSide ?? 0.0;
            // Missing additional inertia counts as zero, while the brake and configuration
            // inertias are passed on as nullable values.
            var motorInertiaWithBrakeAndConfiguration = MotorResultsCalculator.GetMotorInertiaWithBrakeAndConfiguration(motorProducts.Motor.BasicData.MotorInertia, mechanicalBrakeProductData?.CatalogData?.Inertia, motorConfigurationConsequences?.AdditionalInertia).Value;

            // according to TIANA-31744, it is allowed to ignore the friction tolerance and therefore use the static friction for start and end without adding any tolerance
            var startDynamicTorque = loadSegment.StartEffect - loadSegment.StartEffectStatic;
            // Start and end points are converted independently with the same inertias and gear
            // data; only speed, acceleration and torques differ.
            var startSegmentOnMotorOutput = CalculateMotorOutputSegment(loadSegment.StartSpeed, loadSegment.StartAcceleration,
                loadSegment.StartEffectGravity, loadSegment.StartEffectFriction, startDynamicTorque,
                 loadSegment.MaxInertia, additionalInertiaMotorSideValue, motorInertiaWithBrakeAndConfiguration,
                 motorProducts.Motor.BasicData.MotorTechnology, motorProducts.Motor.OperationalData.Frequency, motorProducts.Motor.BasicData.NumberOfPoles, motorProducts.Motor.OperationalData.RatedSpeed,
                 motorProducts.GearboxMech, motorProducts.Adapter, isGearMotor, isAdapterGearedMotor);

            var endDynamicTorque = loadSegment.EndEffect - loadSegment.EndEffectStatic;
            var endSegmentOnMotorOutput = CalculateMotorOutputSegment(loadSegment.EndSpeed, loadSegment.EndAcceleration,
                loadSegment.EndEffectGravity, loadSegment.EndEffectFriction, endDynamicTorque,
                loadSegment.MaxInertia, additionalInertiaMotorSideValue, motorInertiaWithBrakeAndConfiguration,
                motorProducts.Motor.BasicData.MotorTechnology, motorProducts.Motor.OperationalData.Frequency, motorProducts.Motor.BasicData.NumberOfPoles, motorProducts.Motor.OperationalData.RatedSpeed,
                motorProducts.GearboxMech, motorProducts.Adapter, isGearMotor, isAdapterGearedMotor);

            // A failed point calculation leaves its fields null but the segment is still returned.
            // Operating frequency and both inertia terms come from the end point only, and
            // duration, the accel-run flag and the pause type are copied from the segment.
            return new SegmentLoadDataOnMotorOutput(
                loadSegment.Duration,
                startSegmentOnMotorOutput?.Speed, endSegmentOnMotorOutput?.Speed,
                startSegmentOnMotorOutput?.Acceleration, endSegmentOnMotorOutput?.Acceleration,
                startSegmentOnMotorOutput?.GravitationalTorque, endSegmentOnMotorOutput?.GravitationalTorque,
                startSegmentOnMotorOutput?.FrictionalTorque, endSegmentOnMotorOutput?.FrictionalTorque,
                startSegmentOnMotorOutput?.MechanicalTorque, endSegmentOnMotorOutput?.MechanicalTorque,
                startSegmentOnMotorOutput?.ElectricalTorqueWithMotorInertia, endSegmentOnMotorOutput?.ElectricalTorqueWithMotorInertia,
                endSegmentOnMotorOutput?.MotorOperatingFrequency,
                endSegmentOnMotorOutput?.ExternalInertia, endSegmentOnMotorOutput?.InternalInertia,
                loadSegment.AccelRun, loadSegment.PauseType
                );
        }

        /// <summary>
        /// Returns null when a geared or adapter geared motor lacks gearbox data or has a zero
        /// ratio, or when an adapter geared motor lacks adapter mechanical data. Without gears the
        /// ratio and efficiency stay 1 and gear inertia 0, so values pass through unchanged.
        /// </summary>
        public static LoadDataOnMotorOutput? CalculateMotorOutputSegment(double speed, double acceleration, double torqueGravity, double torqueFriction, double dynamicTorque, double maxLoadInertia, double additionalInertiaMotorSide, double motorInertiaWithConfiguration, MotorTechnology motorTechnology, SZDouble? motorFrequency, long motorNumberOfPoles, SZDouble motorRatedSpeed, GearBoxMechanicalData gearBoxMechanicalData, GearBoxAdapterProductData gearBoxAdapterProductData, bool isGearMotor, bool isAdapterGearedMotor)
        {
            // get values
            double sumFrictionGravitationAcceleration = torqueGravity + torqueFriction;
            double dynamicTorqueAtMotorOutput = dynamicTorque;
            // get speed and speed dependent values
            double speedMotor = speed;
            double accelerationMotor = acceleration;
            double gearboxRatio = 1.0; //No gear
            double allEta = 1.0; // No gear
            double sumInertiaFromGears = 0; // No gear reduction

            if (isGearMotor || isAdapterGearedMotor)
            {
                if (gearBoxMechanicalData == null || Compare.Double.IsEqual(gearBoxMechanicalData.Ratio, 0.0))
                {
                    return null;
                }

                // The ratio maps output to motor side: speed and acceleration are multiplied,
                // torques divided. Example: ratio 10, output speed 5 and gravity torque 100 give
                // motor speed 50 and torque 10.
                gearboxRatio = gearBoxMechanicalData.Ratio; // Related to Motor speed
                speedMotor *= gearboxRatio;
                accelerationMotor *= gearboxRatio;
                dynamicTorqueAtMotorOutput /= gearboxRatio; // Related to Output
                sumFrictionGravitationAcceleration /= gearboxRatio; // Related to Output
                torqueGravity /= gearboxRatio; // Related to Output
                torqueFriction /= gearboxRatio; // Related to Output

                double gearEta = gearBoxMechanicalData.Eta.Value;
                double gearInertia = gearBoxMechanicalData.Inertia.Value;

                double adapterGearEta = 1.0;
                double adapterGearInertia = 0.0;

                // Plain geared motors skip the adapter and keep adapter efficiency 1 and inertia
                // 0.
                if (isAdapterGearedMotor)
                {
                    if (gearBoxAdapterProductData?.MechanicalData == null)
                    {
                        return null;
                    }

                    adapterGearEta = gearBoxAdapterProductData.MechanicalData.Eta.Value;
                    adapterGearInertia = gearBoxAdapterProductData.MechanicalData.Inertia.Value;
                }

                sumInertiaFromGears = gearInertia + adapterGearInertia;
                // Efficiencies multiply, so gear 0.95 with adapter 0.9 gives 0.855. The supply
                // torque below adds acceleration times gear inertia times 2π to the reflected
                // torques and divides by this efficiency: reflected torques 15, acceleration 2,
                // gear inertia 0.01 and efficiency 0.9 give (15 + 0.126) / 0.9 ≈ 16.81. Adding
                // acceleration times motor plus additional inertia times 2π then gives the total
                // drive-train torque.
                allEta = gearEta * adapterGearEta;
            }

            // get constant terms of the calculation part for supply torque
            double inertiaSupplyTorqueFromGears = Compare.Double.IsEqual(gearboxRatio, 0.0) ? 0.0 : sumInertiaFromGears;

            // calculate supply torque on motor output
            double motorOutputSupplyTorque = Compare.Double.IsEqual(gearboxRatio, 0.0) ? 0.0 : (dynamicTorqueAtMotorOutput + sumFrictionGravitationAcceleration + (accelerationMotor * inertiaSupplyTorqueFromGears * 2 * Math.PI)) / allEta;

            // get constant term of the calculation part for torque (total)
            double constTermOfTotalTorqueOfDriveTrain = motorOutputSupplyTorque + (accelerationMotor * (motorInertiaWithConfiguration + additionalInertiaMotorSide) * 2.0 * Math.PI);

            // get required frequency to reach the speed
            double? motorOperatingFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(motorTechnology, speedMotor * 60.0, motorFrequency, motorNumberOfPoles, motorRatedSpeed);

            // get constant terms of the calculation part for inertia
            double inertiaTermFromGears = sumInertiaFromGears;
            // Load inertia is reflected to the motor side by the square of the ratio, so ratio 10
            // turns 5 into 0.05; gear and adapter inertias are added unscaled, while motor and
            // additional inertia form the internal term.
            double externalInertiaTerm = maxLoadInertia / Math.Pow(gearboxRatio, 2.0) + inertiaTermFromGears;
            double internalInertiaTerm = motorInertiaWithConfiguration + additionalInertiaMotorSide;

            // Gravity and friction torques here are already divided by the ratio but not by the
            // efficiency; the frequency was computed from motor speed times 60.
            return new LoadDataOnMotorOutput(speedMotor, accelerationMotor, new SZDouble(torqueGravity), new SZDouble(torqueFriction), new SZDouble(motorOutputSupplyTorque), new SZDouble(constTermOfTotalTorqueOfDriveTrain), motorOperatingFrequency, externalInertiaTerm, internalInertiaTerm);
        }
    }
}
