/*
 * Bundles five ICurve2DAccessor curves into one read-only holder: load torque and load power, each
 * with and without motor inertia, plus motor speed. The constructor only stores the given
 * accessors.
 */
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainModel
{
    public class MotorTimeCurves
    {
        /// <summary>
        /// No null checks and no Equals override, so two holders compare by reference even when
        /// they wrap the same curves.
        /// </summary>
        public MotorTimeCurves(
            ICurve2DAccessor loadTorqueWithMotorInertiaCurve,
            ICurve2DAccessor loadTorqueWithoutMotorInertiaCurve,
            ICurve2DAccessor loadPowerWithMotorInertiaCurve,
            ICurve2DAccessor loadPowerWithoutMotorInertiaCurve,
            ICurve2DAccessor motorSpeedCurve)
        {
            LoadTorqueWithMotorInertiaCurve = loadTorqueWithMotorInertiaCurve;
            LoadTorqueWithoutMotorInertiaCurve = loadTorqueWithoutMotorInertiaCurve;
            LoadPowerWithMotorInertiaCurve = loadPowerWithMotorInertiaCurve;
            LoadPowerWithoutMotorInertiaCurve = loadPowerWithoutMotorInertiaCurve;
            MotorSpeedCurve = motorSpeedCurve;
        }

        public ICurve2DAccessor LoadTorqueWithMotorInertiaCurve { get;}
        public ICurve2DAccessor LoadTorqueWithoutMotorInertiaCurve { get; }

        public ICurve2DAccessor LoadPowerWithMotorInertiaCurve { get; }

        public ICurve2DAccessor LoadPowerWithoutMotorInertiaCurve { get; }

        public ICurve2DAccessor MotorSpeedCurve { get; }
    }
}
