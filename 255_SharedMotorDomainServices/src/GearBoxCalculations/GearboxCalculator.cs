using System;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Calculates gearbox characteristic values.
    /// </summary>
    public static class GearboxCalculator
    {
        /// <summary>
        /// Calculates the service factor of the gearbox.
        /// </summary>
        /// <param name="ratedTorqueGearboxOutput">Nominal torque of the gearbox at the output. [Nm]</param>
        /// <param name="gearBoxRatio">Ratio of the gearbox.</param>
        /// <param name="ratedTorqueMotor">Nominal torque of the motor. [Nm]</param>
        /// <param name="eta">Efficiency factor of the gearbox.</param>
        /// <returns>The service factor of the gearbox.</returns>
        public static double? CalculateServiceFactor(double ratedTorqueGearboxOutput, double gearBoxRatio, double ratedTorqueMotor, double eta)
        {
            // Zero or negative ratio, motor torque or efficiency would make the divisor zero or
            // negative, so null is returned instead of a factor.
            if (gearBoxRatio <= 0.0)
                return null;
            if (ratedTorqueMotor <= 0.0)
                return null;
            if (eta <= 0.0)
                return null;
            // Example: 500 Nm rated output over 20 ratio x 10 Nm x 0.9 efficiency gives a service
            // factor of about 2.78.
            double factor = ratedTorqueGearboxOutput / (gearBoxRatio * ratedTorqueMotor * eta);
            return factor;
        }

        /// <summary>
        /// Calculates the nominal torque at the gearbox output
        /// </summary>
        /// <param name="gearBoxProductData">The product data of the gearbox</param>
        /// <param name="motorSpeed">The motor speed</param>
        /// <param name="motorTorque">rated motor torque</param>
        /// <param name="adapterEta">the eta adapter</param>
        /// <returns>The torque at the gearbox output or null if any data of the gearbox data object are missing.</returns>
        public static double? CalculateM2(GearBoxProductData gearBoxProductData, double motorSpeed, double? motorTorque, double adapterEta)
        {
            if (!motorTorque.HasValue)
                return null;

            // At zero or negative motor speed no losses are applied, so M2 is just torque times
            // ratio; the adapter efficiency is also ignored then.
            double etaGearbox = 1.0;
            if (Compare.Double.IsGreater(motorSpeed, 0.0))
            {
                etaGearbox = gearBoxProductData.MechanicalData.Eta.Value;
                if (GearboxType.Worm == gearBoxProductData.GeneralData.TypeId
                    || GearboxType.HelicalWorm == gearBoxProductData.GeneralData.TypeId)
                {
                    // Worm efficiency depends on output speed, so the catalogue Eta is replaced by
                    // a speed-dependent value.
                    double gearboxSpeed = CalculateOutputSpeed(motorSpeed, gearBoxProductData.MechanicalData.Ratio);
                    etaGearbox = GearBoxEtaCalculation.CalculateEta(
                        gearBoxProductData.GeneralData.TypeId,
                        gearBoxProductData.MechanicalData.Ratio,
                        gearBoxProductData.MechanicalData.Eta,
                        gearBoxProductData.WormEtaData,
                        gearboxSpeed);
                }

                // Adapter losses multiply on top of the gearbox efficiency.
                etaGearbox = etaGearbox * adapterEta;
            }

            // Example: 10 Nm x ratio 20 x efficiency 0.9 gives 180 Nm.
            return motorTorque.Value * gearBoxProductData.MechanicalData.Ratio * etaGearbox;
        }

        /// <summary>
        /// Calculates the nominal torque at the gearbox output at 0rpm (Or the torque that is allowed to be applied as Temperature higher than 0°C)
        /// </summary>
        /// <param name="gearBoxProductData">The product data of the gearbox</param>
        /// <param name="motorTorque">The rated motor torque</param>
        /// <returns>the torque at the gearbox output at 0rpm or the thermal torque at output speed, which-ever is smaller</returns>
        public static double CalculateM20(GearBoxProductData gearBoxProductData, double? motorTorque)
        {
            // M2 at speed 0 has no efficiency losses; a missing motor torque gives MaxValue so
            // only the continuous output torque limits the result.
            return Math.Min(CalculateM2(gearBoxProductData, 0, motorTorque, 1)
                .GetValueOrDefault(double.MaxValue), gearBoxProductData.MechanicalData.OutputTorqueContinuous.Value);
        }

        /// <summary>
        /// Calculates the available nominal torque M20 at the gearbox output at 0 rpm which is limited by its M20j characteristic
        /// curve and the rated gearbox torque continued For windingTemperature .
        /// </summary>
        /// <param name="gearboxRatio">gear ratio</param>
        /// <param name="gearboxOutputTorqueContinuous">The continuous output torque of the gearbox being limited</param>
        /// <param name="continuousCurve">M20j curve of the gearbox for all M20 values applicable subject to the TIM value limit.</param>
        /// <returns>the available M20j torque at the gearbox output at 0 rpm, limited by the rated gearbox torque continous of the gearbox</returns>
        public static double CalculateM20Available(double gearboxRatio, double gearboxOutputTorqueContinuous, ICurve2DAccessor continuousCurve)
        {
            if (continuousCurve == null)
            {
                return gearboxOutputTorqueContinuous;
            }

            // The curve value at x = 0 is the motor-side torque at standstill and is scaled by the
            // ratio; without a curve or a value there, the continuous gearbox torque alone is
            // returned.
            if (!continuousCurve.TryGetYFromX(0, 0, out double m20CurveValue))
            {
                return gearboxOutputTorqueContinuous;
            }

            // Example: 12 Nm from the curve x ratio 20 = 240 Nm, capped by the continuous torque.
            var m20Available = m20CurveValue * gearboxRatio;
            return Math.Min(gearboxOutputTorqueContinuous, m20Available);
        }

        /// <summary>
        /// Calculates the speed at the gearbox output
        /// </summary>
        /// <param name="motorSpeed"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static double CalculateOutputSpeed(double motorSpeed, double ratio)
        {
            // A ratio within the comparison tolerance of zero throws instead of dividing. Example:
            // 1450 rpm / 20 = 72.5 rpm.
            if (Compare.Double.IsEqual(ratio, 0.0))
            {
                throw new ArgumentOutOfRangeException(nameof(ratio), "Division by zero will be caused.");
            }
            return motorSpeed / ratio;
        }

        /// <summary>
        /// Calculates the torque at the motor shaft by the torque applied at the gearbox output.
        /// </summary>
        /// <param name="torqueM2">Torque applied at the output shaft of the gearbox</param>
        /// <param name="gearboxRatio">Ratio of the gearbox</param>
        /// <returns>Torque applied at the motor shaft</returns>
        public static double CalculateM1FromM2(double torqueM2, double gearboxRatio)
        {
            // Torque is divided by the ratio with no efficiency applied, so this is the ideal
            // reflected torque.
            if (Compare.Double.IsEqual(gearboxRatio, 0.0))
            {
                throw new ArgumentOutOfRangeException(nameof(gearboxRatio), "Division by zero will be caused.");
            }

            return torqueM2 / gearboxRatio;
        }

        /// <summary>
        /// Calculates the motor output speed by the gearboxy input speed.
        /// </summary>
        /// <param name="motorOutputSpeed">Motor output speed</param>
        /// <param name="ratio">the gearbox ratio</param>
        /// <returns>The gearbox input speed</returns>
        public static double CalculateInputSpeedFromOutputSpeed(double motorOutputSpeed, double ratio)
        {
            // No zero check is needed here since nothing is divided; ratio 0 gives 0 rpm.
            return motorOutputSpeed * ratio;
        }

        /// <summary>
        /// Calculates the <see cref="SystemicDataAtGearboxInput"/> from the <see cref="SystemicDataAtGearboxOutput"/>
        /// using the gearbox ratio.
        /// </summary>
        /// <param name="systemicDataAtGearboxOutput">The systemic data at the gearbox output.</param>
        /// <param name="gearboxRatio">Gearboxt-Ratio</param>
        /// <returns>The systemic data at the gearbox input (motor side).</returns>
        public static SystemicDataAtGearboxInput CreateSystemicDataAtGearboxInputFrom(
            SystemicDataAtGearboxOutput systemicDataAtGearboxOutput,
            double gearboxRatio)
        {
            if (systemicDataAtGearboxOutput == null)
            {
                throw new ArgumentNullException(nameof(systemicDataAtGearboxOutput));
            }

            // Power and currents pass through unchanged; only torques are divided and speed
            // multiplied by the ratio. A zero ratio throws from CalculateM1FromM2.
            return new SystemicDataAtGearboxInput(
                systemicDataAtGearboxOutput.RatedPower,
                new SZDouble(CalculateM1FromM2(systemicDataAtGearboxOutput.RatedTorqueM2.Value, gearboxRatio)),
                new SZDouble(CalculateInputSpeedFromOutputSpeed(systemicDataAtGearboxOutput.RatedSpeedN2.Value, gearboxRatio)),
                systemicDataAtGearboxOutput.RatedCurrent,
                new SZDouble(CalculateM1FromM2(systemicDataAtGearboxOutput.TorqueM2AtSpeed0.Value, gearboxRatio)),
                systemicDataAtGearboxOutput.StallCurrent);
        }
    }
}
