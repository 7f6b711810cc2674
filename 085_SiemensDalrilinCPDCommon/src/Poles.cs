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
        None
    }
}
