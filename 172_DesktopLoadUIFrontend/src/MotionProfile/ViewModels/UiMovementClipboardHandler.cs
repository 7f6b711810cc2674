/*
 * Turns a UI movement into plain clipboard text with one entry per line. The text starts with a
 * direction line, then optional profile-shape lines, then nineteen values in a fixed order.
 */
using System.Text;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    public static class UiMovementClipboardHandler
    {
        public static string ToClipboardText(UiMovement uiMovement)
        {
            var cb = new StringBuilder();

            if (uiMovement.IsBackward.Value)
            {
                cb.AppendLine("Backward");
            }
            else
            {
                cb.AppendLine("Forward");
            }
            if (uiMovement.Trapezoid.Value)
            {
                cb.AppendLine("Trapezoid");
            }
            if (uiMovement.Triangle.Value)
            {
                cb.AppendLine("Triangle");
            }
            // Each value is formatted with the current culture and ended with an explicit CR LF
            // pair.
            cb.AppendFormat("{0}\r\n", uiMovement.Name.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.Distance.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.Duration.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.MaxVelocity.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.Acceleration.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.Deceleration.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.PauseType);
            cb.AppendFormat("{0}\r\n", uiMovement.Position.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AccelerationTime.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.ConstantTime.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.DecelerationTime.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.CumulatedTime.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AdditionalMass.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.PolarDistance.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.PolarAngle.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AdditionalInertia.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AdditionalForce.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AdditionalTorque.Value);
            cb.AppendFormat("{0}\r\n", uiMovement.AdditionalAngle.Value);

            // Trim drops the final line break, but it also drops any trailing lines whose values
            // are empty or whitespace. For example, an empty AdditionalAngle removes its whole
            // line.
            return cb.ToString().Trim(); // Not to end with new line
        }
    }
}
