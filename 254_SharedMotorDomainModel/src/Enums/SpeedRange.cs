using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// Defines which inverters (converter duty inverters) should be used
/// <br />
/// Default value is normally 'Any'
/// </summary>
//prettier-ignore
public enum SpeedRange
{
    /// <summary>
    /// Any is 0, which makes it the default of an unset field, as the summary expects.
    /// </summary>
    [Description("Any")]
    Any = 0,

    [Description("1 to 5")]
    OneToFive,

    [Description("1 to 10")]
    OneToTen,

    [Description("1 to 8.7")]
    OneToEightPointSeven
}
