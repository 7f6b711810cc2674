/*
 * Continuous and Periodic carry Description strings, but None carries none.
 */
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Common
{
    public enum MotorOperatingMode
    {
        None,
        [Description("MotorOperatingMode_Continuous")]
        Continuous,
        [Description("MotorOperatingMode_Periodic")]
        Periodic
    }
}
