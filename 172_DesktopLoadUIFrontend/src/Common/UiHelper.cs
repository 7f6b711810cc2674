using Desktop.Common.UI.Controls.SizerTable;

namespace Desktop.Load.UI.Frontend.Common
{
    /// <summary>
    /// Helpers for how motion is shown in table cells.
    /// </summary>
    public static class UiHelper
    {
        /// <summary>
        /// Rotary motion depends only on isBackward; for linear motion, the angle is in degrees
        /// counted from forward, with 90 as up.
        /// </summary>
        public static MotionDirectionCellDirection ConvertAngleToDirection(bool isRotary, bool isBackward, double resultingAngle)
        {
            if (isRotary)
            {
                return isBackward ? MotionDirectionCellDirection.CounterClockwiseRotary : MotionDirectionCellDirection.ClockwiseRotary;
            }
            else
            {
                // Exact comparisons are used, so 89.9999 reads ForwardAndUp and not Up; 0 and 360
                // both mean Forward.
                if (resultingAngle.Equals(0.0) || resultingAngle.Equals(360.0))
                    return MotionDirectionCellDirection.Forward;

                if (resultingAngle > 0.0 && resultingAngle < 90)
                    return MotionDirectionCellDirection.ForwardAndUp;

                if (resultingAngle.Equals(90.0))
                    return MotionDirectionCellDirection.Up;

                if (resultingAngle > 90.0 && resultingAngle < 180.0)
                    return MotionDirectionCellDirection.BackAndUp;

                if (resultingAngle.Equals(180.0))
                    return MotionDirectionCellDirection.Backward;

                if (resultingAngle > 180.0 && resultingAngle < 270.0)
                    return MotionDirectionCellDirection.BackAndDown;

                if (resultingAngle.Equals(270.0))
                    return MotionDirectionCellDirection.Down;

                if (resultingAngle > 270.0 && resultingAngle < 360.0)
                    return MotionDirectionCellDirection.ForwardAndDown;

                // Angles outside 0 to 360, such as -10 or 400, and NaN all reach this line and
                // show as Up.
                return MotionDirectionCellDirection.Up;
            }
        }
    }
}
