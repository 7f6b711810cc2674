/*
 * Scales the transversal (Lq) and longitudinal (Ld) inductances linearly with current, using the
 * ratio kTmax/kT0 fixed at construction. Each getter returns null when its inductance is missing,
 * and the shared scaling returns null when either kT value was missing.
 */
namespace Shared.Motor.DomainServices.CurrentCalculations
{
    public class InductanceSaturator : IInductanceSaturator
    {
        private readonly double? _kTmaxNorm;
        private readonly double? _inductanceTransversal;
        private readonly double? _inductanceLongitudinal;

        public InductanceSaturator(double? kT0, double? kTmax, double? inductanceTransversal, double? inductanceLongitudinal)
        {
            _kTmaxNorm = kTmax / kT0;
            _inductanceTransversal = inductanceTransversal;
            _inductanceLongitudinal = inductanceLongitudinal;
        }

        public double? GetSaturatedLq(double maxCurrent, double current)
        {
            if (_inductanceTransversal == null)
                return null;
            return GetSaturatedInductance(_inductanceTransversal.Value, maxCurrent, current);
        }

        public double? GetSaturatedLd(double maxCurrent, double current)
        {
            if (_inductanceLongitudinal == null)
                return null;
            return GetSaturatedInductance(_inductanceLongitudinal.Value, maxCurrent, current);
        }

        internal double? GetSaturatedInductance(double inductance, double maxCurrent, double current)
        {
            if (_kTmaxNorm == null)
                return null;
            // Multiplies the inductance by 1 + (norm − 1)·current/maxCurrent, so it is unchanged
            // at zero current and scaled by the norm at maxCurrent. Inductance 10 with norm 0.8 at
            // half maxCurrent gives 9.
            return inductance * (1 + (_kTmaxNorm.Value - 1) / maxCurrent * current);
        }
    }
}
