using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// The descriptions give the display text; None comes last, so the default value is
    /// ThreePlusNeutral.
    /// </summary>
    public enum Poles
    {
        [Description("3+N")]
        ThreePlusNeutral,
        [Description("3")]
        Three,
        [Description("1")]
        One,
        [Description("1+N")]
        OnePlusNeutral,
        [Description("2")]
        Two,
        [Description("4")]
        Four,
        [Description("None")]
        None,

        // Phase connections of a SITOP power supply and six-pole devices, read by the device selection (090).
        [Description("6")]
        Six,
        [Description("2 of 3")]
        TWO_OF_THREE,
        [Description("3x1")]
        THREE_X_ONE_PHASE,
        [Description("Delta")]
        DELTA,
        [Description("Star-delta")]
        STAR_DELTA,
    }
}
