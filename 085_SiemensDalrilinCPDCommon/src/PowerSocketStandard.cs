using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// The descriptions hold the names of the socket standards.
    /// </summary>
    public enum PowerSocketStandard
    {
        None,
        [Description("DIN VDE 0620")]
        Din,
        [Description("CEE 7")]
        Cee,
        [Description("GB")]
        Gb
    }
}
