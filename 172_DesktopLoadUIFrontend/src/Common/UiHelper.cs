/*
 * Turns a motion description into a MotionDirectionCellDirection for a table cell. Rotary motion
 * becomes clockwise or counter-clockwise according to the backward flag, and linear motion maps an
 * angle in degrees to one of eight compass directions.
 */
using Desktop.Common.UI.Controls.SizerTable;

namespace Desktop.Load.UI.Frontend.Common
{
    public static class UiHelper
    {
        public static MotionDirectionCellDirection ConvertAngleToDirection(bool isRotary, bool isBackward, double resultingAngle)
        {
            if (isRotary)
            {
                // For rotary motion the angle is ignored: backward gives RotaryCCW, otherwise
                // RotaryCW.
                return isBackward ? MotionDirectionCellDirection.RotaryCCW : MotionDirectionCellDirection.RotaryCW;
            }
            else
            {
                // Exact multiples of 90 are matched with Equals and open ranges cover the space
                // between them, so 45.0 gives LinearUpRight and 90.0 gives LinearUp.
                if (resultingAngle.Equals(0.0) || resultingAngle.Equals(360.0))
                    return MotionDirectionCellDirection.LinearRight;

                if (resultingAngle > 0.0 && resultingAngle < 90)
                    return MotionDirectionCellDirection.LinearUpRight;

                if (resultingAngle.Equals(90.0))
                    return MotionDirectionCellDirection.LinearUp;

                if (resultingAngle > 90.0 && resultingAngle < 180.0)
                    return MotionDirectionCellDirection.LinearUpLeft;

                if (resultingAngle.Equals(180.0))
                    return MotionDirectionCellDirection.LinearLeft;

                if (resultingAngle > 180.0 && resultingAngle < 270.0)
                    return MotionDirectionCellDirection.LinearDownLeft;

                if (resultingAngle.Equals(270.0))
                    return MotionDirectionCellDirection.LinearDown;

                if (resultingAngle > 270.0 && resultingAngle < 360.0)
                    return MotionDirectionCellDirection.LinearDownRight;

                // Any angle outside 0 to 360 falls through to LinearUp without wrapping: -45 or
                // 405 gives LinearUp, and so does NaN.
                return MotionDirectionCellDirection.LinearUp;
            }
        }
    }
}
