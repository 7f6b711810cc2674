/*
 * Builds available systemic data at a gearbox output for printing, using catalog output data, the
 * gearbox ratio, the continuous output torque and the continuous curve. It first reads the
 * available rated torque from the curve at the motor speed that matches the rated output speed. It
 * then gets the torque at speed zero from GearboxCalculator and the power from the rated torque
 * and rated speed, and wraps the values as SZDouble.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class SystemicDataCalculatorForPrinting
    {
        public static SystemicDataCalculatedAtGearboxOutput? CalculateSystemicDataForPrinting(SystemicDataAtGearboxOutput catalogOutputData,
            double gearboxRatio, double gearboxOutputTorqueContinuous, ICurve2DAccessor continuousCurve)
        {
            // A missing curve or missing catalog data gives null instead of a partial result.
            if (continuousCurve == null)
            {
                return null;
            }

            if (catalogOutputData == null)
            {
                return null;
            }
            double ratedTorqueM2Available = CalcRatedTorqueM2Available(catalogOutputData, gearboxRatio, continuousCurve);
            double torqueM20Available = CalcTorqueM2AtSpeed0Available(gearboxRatio, gearboxOutputTorqueContinuous, continuousCurve);
            double PnAvailable = CalcPowerAvailable(catalogOutputData, ratedTorqueM2Available);
            // Two of the five result values are fixed at -1 rather than computed.
            return new SystemicDataCalculatedAtGearboxOutput(new SZDouble(PnAvailable), new SZDouble(ratedTorqueM2Available),
                 new SZDouble(-1), new SZDouble(torqueM20Available), new SZDouble(-1));
        }

        internal static double CalcPowerAvailable(SystemicDataAtGearboxOutput catalogOutputData, double ratedTorqueM2Available)
        {
            // Power follows the available rated torque, so it changes whenever that torque does.
            return ratedTorqueM2Available * catalogOutputData.RatedSpeedN2.Value / 9549.29658551372;
        }

        internal static double CalcTorqueM2AtSpeed0Available(double gearboxRatio, double gearboxOutputTorqueContinuous, ICurve2DAccessor continuousCurve)
        {
            return GearboxCalculator.CalculateM20Available(gearboxRatio, gearboxOutputTorqueContinuous, continuousCurve);
        }

        internal static double CalcRatedTorqueM2Available(SystemicDataAtGearboxOutput catalogOutputData, double gearboxRatio, ICurve2DAccessor continuousCurve)
        {
            // Motor speed is the rated output speed times the ratio. For example, N2 100 with
            // ratio 15 reads the curve at 1500 and multiplies the torque found there by 15.
            double nMaxMotor = catalogOutputData.RatedSpeedN2.Value * gearboxRatio;
            if (continuousCurve.TryGetYFromX(nMaxMotor, nMaxMotor, out double m1))
            {
                m1 *= gearboxRatio;
            }
            // If the lookup fails, m1 is returned without the ratio applied.
            return m1;
        }
    }
}
