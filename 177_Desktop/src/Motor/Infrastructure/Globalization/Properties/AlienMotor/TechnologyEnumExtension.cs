/*
 * Maps each Technology value to the text ID of its display name, and returns the literal
 * "<unknown>" for any other value.
 */
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor;

public static class TechnologyEnumExtension
{
    public static string GetTextId(this Technology value)
    {
        // Unlisted values return a visible placeholder rather than throwing, so unmapped values
        // still render.
        return value switch
               {
                   Technology.RotaryAsynchronous => "ID_RotaryAsynchronousMotor",
                   Technology.RotarySynchronous => "ID_RotarySynchronousMotor",
                   Technology.LinearSynchronous => "ID_LiniearSynchronousMotor",
                   _ => "<unknown>"
               };
    }
}
