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
        Gb,

        // Swiss sockets of the 5TE power sockets that the device selection (090) lists.
        [Description("SN 441011 T12")]
        T12,
        [Description("SN 441011 T11")]
        TJ11,
    }
}
