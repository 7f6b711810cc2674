using Siemens.Sizer.Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor;

/// <summary>
/// Maps the technology values used for AlienMotor to their text keys. The key text matches the
/// member name exactly, so keep the spelling the same on both sides.
/// </summary>
public static class TechnologyEnumExtension
{
    public static string GetTextId(this Technology value)
    {
        // Unlisted values return "<unknown>".
        return value switch
               {
                   Technology.RotaryAsynchronousMotor => "ID_RotaryAsynchronousMotor",
                   Technology.RotarySynchronousMotor => "ID_RotarySynchronousMotor",
                   Technology.LiniearSynchronousMotor => "ID_LiniearSynchronousMotor",
                   _ => "<unknown>"
               };
    }
}
