/*
 * Chooses a short-circuit current from a given value and one derived from stall data. It takes the
 * smaller when both exist, the available one when only one exists, and null when neither does.
 */
using System;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    public static class ShortCircuitCurrentCalculator
    {
        public static double? GetShortCircuitCurrent2Use(double? shortCircuitCurrent, double? stallTorque, double? stallCurrent, double? inductanceLongitudinal, int poles)
        {
            var shortCircuitCurrentWarm = CalculateShortCircuitCurrentWarm(stallTorque, stallCurrent, inductanceLongitudinal, poles);
            if (shortCircuitCurrentWarm == null)
                return shortCircuitCurrent;

            if (shortCircuitCurrent == null)
                return shortCircuitCurrentWarm;

            return Math.Min(shortCircuitCurrentWarm.Value, shortCircuitCurrent.Value);
        }

        internal static double? CalculateShortCircuitCurrentWarm(double? stallTorque, double? stallCurrent, double? inductanceLongitudinal, int poles)
        {
            if (stallTorque == null || stallCurrent == null || inductanceLongitudinal == null)
                return null;

            var inductanceLongitudinal2UnitHenry = inductanceLongitudinal.Value * 1e-6;
            // Warm value = stall torque per stall current / (3 · pole pairs · Ld), with Ld scaled
            // by 1e-6 to henry. Dividing poles by 2.0 avoids integer division, so 5 poles give 2.5
            // rather than 2.
            return stallTorque.Value / stallCurrent.Value / (3 * (poles / 2.0) * inductanceLongitudinal2UnitHenry);
        }
    }
}
