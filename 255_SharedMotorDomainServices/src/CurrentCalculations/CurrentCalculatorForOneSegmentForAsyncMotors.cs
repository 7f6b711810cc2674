/*
 * Computes the RMS current of an asynchronous motor at one load point from a torque-building
 * current and a magnetising current. The torque-building part is read from a torque-to-current
 * curve, with extrapolation used when plain lookup fails. Above the field-weakening entry speed,
 * the magnetising current shrinks and the torque-building current grows by the same speed ratio.
 * The two parts are then added as orthogonal components.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    /// <summary>
    /// Immutable holder for the entry speed of the field-weakening range and the adjusted
    /// magnetising current; a null magnetising current makes every non-trivial current lookup
    /// return null.
    /// </summary>
    public class CurrentCalculatorForOneSegmentForAsyncMotorsInput
    {
        public CurrentCalculatorForOneSegmentForAsyncMotorsInput(double fieldWeakeningRangeEntrySpeed, double? effectiveMagnetisingCurrentAdjusted)
        {
            FieldWeakeningRangeEntrySpeed       = fieldWeakeningRangeEntrySpeed;
            EffectiveMagnetisingCurrentAdjusted = effectiveMagnetisingCurrentAdjusted;
        }

        public double FieldWeakeningRangeEntrySpeed { get; }
        public double? EffectiveMagnetisingCurrentAdjusted { get; }
    }

    public class CurrentCalculatorForOneSegmentForAsyncMotors : ICurrentCalculatorForOneSegment
    {
        #region Fields, Ctors

        private readonly CurrentCalculatorForOneSegmentForAsyncMotorsInput _input;

        /// <summary>
        /// Curve whose X is the absolute torque and whose Y is the torque-building current.
        /// </summary>
        private readonly ICurve2DAccessor _curveTorqueBuildingCurrent;

        public CurrentCalculatorForOneSegmentForAsyncMotors(CurrentCalculatorForOneSegmentForAsyncMotorsInput input,
                                                            ICurve2DAccessor curveTorqueBuildingCurrent)
        {
            _input = input;
            _curveTorqueBuildingCurrent = curveTorqueBuildingCurrent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns 0 for a stopped, torque-off segment, null when the curve, the input, the curve
        /// lookup or the magnetising current is missing, and the combined RMS current otherwise.
        /// </summary>
        public double? GetCurrentForSegment(double loadSpeedSigned, double loadTorqueSigned, bool isTorqueOff)
        {
            // The zero-current shortcut needs both conditions; a stopped motor that still holds
            // torque goes through the full calculation.
            if (loadSpeedSigned.IsEqual(0) && isTorqueOff)
                return 0.0;

            double loadSpeed = Math.Abs(loadSpeedSigned);

            if (_curveTorqueBuildingCurrent == null || _input == null) 
                return null;

            double? motorCurrentFromTorque = GetTorqueBuildingCurrent(loadSpeedSigned, loadTorqueSigned);
            if (motorCurrentFromTorque == null) 
                return null;

            if (_input.EffectiveMagnetisingCurrentAdjusted == null)
                return null;

            double fieldWeakeningCurrent = _input.EffectiveMagnetisingCurrentAdjusted.Value;

            // Beyond the entry speed, with ratio k = speed / entry speed, the magnetising current
            // is divided by k and the torque current multiplied by k. Example: entry 1000, speed
            // 2000 gives k = 2, so Id 10 becomes 5 and Iq 20 becomes 40, and the result is
            // sqrt(1600 + 25) ≈ 40.31.
            if (Math.Abs(loadSpeed).IsGreater(_input.FieldWeakeningRangeEntrySpeed))
            {
                if (loadSpeed > 0)
                {
                    double fieldWeakeningPart = loadSpeed / _input.FieldWeakeningRangeEntrySpeed;
                    fieldWeakeningCurrent /= fieldWeakeningPart;
                    motorCurrentFromTorque *= fieldWeakeningPart;
                }
                else
                    return null;
            }

            // Vector sum of the two current components.
            return Math.Sqrt(motorCurrentFromTorque.Value * motorCurrentFromTorque.Value + fieldWeakeningCurrent * fieldWeakeningCurrent);
        }

        /// <summary>
        /// Speed is ignored; only the absolute torque is looked up on the curve.
        /// </summary>
        public double? GetTorqueBuildingCurrent(double loadSpeedSigned, double loadTorqueSigned)
        {
            // Torque is absolute value!
            double torque = Math.Abs(loadTorqueSigned);

            bool interpolationOk = true;
            // Both the exact torque and its three-significant-digit rounding are handed to the
            // curve accessor.
            var roundedTorqueLoad = torque.RoundToSigDigits(3);     
            
            if (!_curveTorqueBuildingCurrent.TryGetYFromX(torque, roundedTorqueLoad.rounded, out double motorCurrentFromTorque))
            {
                // Extrapolation is tried only when interpolation fails; if it also fails, null is
                // returned.
                interpolationOk = _curveTorqueBuildingCurrent.TryGetYFromXExtrapolated(torque, roundedTorqueLoad.rounded, out motorCurrentFromTorque);
            }

            if (interpolationOk)
                return motorCurrentFromTorque;

            return null;
        }
        #endregion
    }
}
