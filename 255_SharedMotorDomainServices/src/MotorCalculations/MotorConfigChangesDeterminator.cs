/*
 * Works out how a motor configuration changes catalog values: maximum speed and motor inertia,
 * plus lever arm, shaft length and shaft diameter when gearbox data is given. The three
 * DetermineConfigChanges overloads funnel into the last one. That overload always computes the
 * speed and inertia changes and adds gearbox changes only for non-null gearbox data. Each
 * Determine*Change method starts from a MotorChangeByConfigInfo of (false, null, null) and
 * replaces it only when the relevant limit or configuration value exists. The replacement records
 * a changed flag, the original value and the new value.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorConfigChangesDeterminator
    {
        /// <summary>
        /// Motor and brake only: passing null gearbox data and radial force leaves the lever arm,
        /// shaft length and shaft diameter changes null.
        /// </summary>
        public static MotorConfigChanges DetermineConfigChanges(MotorProductData motorProductData,
            MechanicalBrakeProductData brakeProductData,
            MechanicalBrakeProductData stdBrakeProductData,
            MotorConfigurationConsequences configConsequences)
        {
            return DetermineConfigChanges(motorProductData, null, brakeProductData, stdBrakeProductData, null, configConsequences);
        }

        /// <summary>
        /// Applies the same configuration consequences to both the motor checks and the gearbox
        /// checks.
        /// </summary>
        public static MotorConfigChanges DetermineConfigChanges(MotorProductData motorProductData,
            GearBoxProductData gearBoxProductData,
            MechanicalBrakeProductData brakeProductData,
            MechanicalBrakeProductData stdBrakeProductData,
            RadialForce radialForce,
            MotorConfigurationConsequences configConsequences)
        {
            return DetermineConfigChanges(motorProductData, gearBoxProductData, brakeProductData, stdBrakeProductData, radialForce, 
                configConsequences, configConsequences);
        }

        public static MotorConfigChanges DetermineConfigChanges(MotorProductData motorProductData,
            GearBoxProductData gearBoxProductData,
            MechanicalBrakeProductData brakeProductData,
            MechanicalBrakeProductData stdBrakeProductData,
            RadialForce radialForce,
            MotorConfigurationConsequences configConsequencesMotor,
            MotorConfigurationConsequences configurationConsequencesGearbox)
        {
            var maxSpeedChanges = DetermineMaxSpeedChange(motorProductData, brakeProductData, configConsequencesMotor);
            var inertiaChanges = DetermineInertiaChange(motorProductData, brakeProductData, stdBrakeProductData, configConsequencesMotor);
            
            // These stay null, not (false, null, null), when there is no gearbox data. Null here
            // means not evaluated, while (false, null, null) means evaluated without a configured
            // value.
            MotorChangeByConfigInfo leverArmChanges = null;
            MotorChangeByConfigInfo shaftLengthChanges = null;
            MotorChangeByConfigInfo shaftDiameterChanges = null;

            if(gearBoxProductData != null)
                (leverArmChanges, shaftLengthChanges, shaftDiameterChanges) = DetermineGearboxChanges(gearBoxProductData,
                    radialForce, configurationConsequencesGearbox);

            return new MotorConfigChanges(maxSpeedChanges, inertiaChanges, leverArmChanges, shaftLengthChanges, shaftDiameterChanges);
        }

        /// <summary>
        /// With no speed limit from either the configuration or the brake, the result stays (false,
        /// null, null).
        /// </summary>
        internal static MotorChangeByConfigInfo DetermineMaxSpeedChange(MotorProductData motorProductData, MechanicalBrakeProductData brakeProductData, MotorConfigurationConsequences configConsequences)
        {
            var maxSpeedChanges = new MotorChangeByConfigInfo(false, null, null);
            var speedLimit = DetermineSpeedLimit(brakeProductData, configConsequences);
            if (speedLimit.HasValue)
            {
                // A change is flagged only when the limit is below the catalog maximum speed. For
                // example, limit 3000 against 4500 gives (true, 4500, 3000). Limit 6000 gives
                // (false, 4500, 6000), so both values are still recorded.
                maxSpeedChanges = new MotorChangeByConfigInfo(!Compare.Double.IsGreaterOrEqual(speedLimit.Value, motorProductData.OperationalData.MaxSpeed), motorProductData.OperationalData.MaxSpeed.Value, speedLimit);
            }
            return maxSpeedChanges;
        }

        /// <summary>
        /// Picks the stricter of the configured speed limit and the brake's catalog maximum speed;
        /// for example, 4000 and 3600 give 3600. If only one is present it is used, and if neither
        /// is present the result is null. A null brake counts as having no limit.
        /// </summary>
        internal static double? DetermineSpeedLimit(MechanicalBrakeProductData brakeProductData, MotorConfigurationConsequences configConsequences)
        {
            if (configConsequences.SpeedLimit.HasValue)
            {
                if(brakeProductData != null && brakeProductData.CatalogData.MaxSpeed.HasValue)
                    return Math.Min(configConsequences.SpeedLimit.Value.Value, brakeProductData.CatalogData.MaxSpeed.Value.Value);
                return configConsequences.SpeedLimit.Value.Value;
            }
            return brakeProductData?.CatalogData.MaxSpeed?.Value;
        }

        internal static MotorChangeByConfigInfo DetermineInertiaChange(MotorProductData motorProductData, MechanicalBrakeProductData brakeProductData,
            MechanicalBrakeProductData stdBrakeProductData, MotorConfigurationConsequences configConsequences)
        {
            var inertiaChanges = new MotorChangeByConfigInfo(false, null, null);
            // Evaluated only when the configuration adds inertia or names a brake; otherwise no
            // change is reported.
            if (configConsequences.AdditionalInertia.HasValue || !string.IsNullOrEmpty(configConsequences.BrakeId))
            {
                // The reference total uses the standard brake without the configured additional
                // inertia. The compared total below uses the selected brake and the additional
                // inertia, so either one can make the totals differ.
                var stdInertiaValue =
                    MotorResultsCalculator.GetMotorInertiaWithBrakeAndConfiguration(motorProductData.BasicData.MotorInertia, stdBrakeProductData?.CatalogData?.Inertia);

                var inertiaValue = MotorResultsCalculator.GetMotorInertiaWithBrakeAndConfiguration(
                    motorProductData.BasicData.MotorInertia, brakeProductData?.CatalogData?.Inertia, configConsequences.AdditionalInertia);

                inertiaChanges = new MotorChangeByConfigInfo(!Compare.Double.IsEqual(stdInertiaValue.Value,inertiaValue),
                    stdInertiaValue.Value, inertiaValue.Value);
            }
            return inertiaChanges;
        }

        internal static (MotorChangeByConfigInfo leverArmChanges, MotorChangeByConfigInfo shaftLengthChanges, MotorChangeByConfigInfo shaftDiameterChanges) 
            DetermineGearboxChanges(GearBoxProductData gearBoxProductData, RadialForce radialForce, MotorConfigurationConsequences configConsequences)
        {
            // The three gearbox checks read only their arguments and not each other's results, so
            // their order does not matter.
            var leverArmChanges = DetermineLeverArmChange(gearBoxProductData, radialForce, configConsequences);
            var shaftLengthChanges = DetermineShaftLengthChange(gearBoxProductData, configConsequences);
            var shaftDiameterChanges = DetermineShaftDiameterChange(gearBoxProductData, configConsequences);
            return (leverArmChanges, shaftLengthChanges, shaftDiameterChanges);

        }

        /// <summary>
        /// The lever arm is estimated only when the radial force or its lever arm is missing and a
        /// shaft length is configured; it is taken as half the shaft length. For example, a catalog
        /// shaft length of 0.08 becomes 80 and gives 40, while a configured 100 gives 50, so the
        /// result is (true, 40, 50). A given lever arm keeps (false, null, null).
        /// </summary>
        internal static MotorChangeByConfigInfo DetermineLeverArmChange(GearBoxProductData gearBoxProductData, RadialForce radialForce, MotorConfigurationConsequences configConsequences)
        {
            var leverArmChanges = new MotorChangeByConfigInfo(false, null, null);
            if (radialForce?.LeverArm == null)
            {
                if (configConsequences.ShaftLength.HasValue)
                {
                    // Null when the gearbox has no shaft length. Only the catalog value is
                    // multiplied by 1000, because the configured value is already on the
                    // millimetre scale.
                    var orgShaftLength = gearBoxProductData.GeneralData.ShaftLength?.Value * 1000 / 2;
                    double newShaftLength = configConsequences.ShaftLength.Value.Value / 2;
                    leverArmChanges = new MotorChangeByConfigInfo(!Compare.Double.IsNullableEqual(orgShaftLength, newShaftLength),
                        orgShaftLength, newShaftLength);
                }
            }

            return leverArmChanges;
        }

        /// <summary>
        /// For example, a catalog length of 0.05 becomes 50. A configured 60 then gives (true, 50,
        /// 60), and a configured 50 gives (false, 50, 50).
        /// </summary>
        internal static MotorChangeByConfigInfo DetermineShaftLengthChange(GearBoxProductData gearBoxProductData, MotorConfigurationConsequences configConsequences)
        {
            var shaftLengthChanges = new MotorChangeByConfigInfo(false, null, null);
            if (configConsequences.ShaftLength.HasValue)
            {
                var shaftLengthInMm = gearBoxProductData.GeneralData.ShaftLength?.Value * 1000;
                var shaftLengthChanged = !Compare.Double.IsNullableEqual(shaftLengthInMm, configConsequences.ShaftLength.Value.Value);
                shaftLengthChanges = new MotorChangeByConfigInfo(shaftLengthChanged, shaftLengthInMm, configConsequences.ShaftLength.Value.Value);
            }

            return shaftLengthChanges;
        }

        /// <summary>
        /// Same pattern as the shaft length, applied to the diameter: the catalog value times 1000
        /// is compared with the configured value. Compare.Double.IsNullableEqual is used because
        /// the catalog value may be null.
        /// </summary>
        internal static MotorChangeByConfigInfo DetermineShaftDiameterChange(GearBoxProductData gearBoxProductData, MotorConfigurationConsequences configConsequences)
        {
            var shaftDiameterChanges = new MotorChangeByConfigInfo(false, null, null);
            if (configConsequences.ShaftDiameter.HasValue)
            {
                var shaftDiameterInMm = gearBoxProductData.GeneralData.ShaftDiameter?.Value * 1000;
                var shaftDiameterChanged = !Compare.Double.IsNullableEqual(shaftDiameterInMm,configConsequences.ShaftDiameter.Value.Value);
                shaftDiameterChanges = new MotorChangeByConfigInfo(shaftDiameterChanged, shaftDiameterInMm, configConsequences.ShaftDiameter.Value.Value);
            }

            return shaftDiameterChanges;
        }
    }
}
