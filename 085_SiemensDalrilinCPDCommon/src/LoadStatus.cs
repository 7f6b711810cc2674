/*
 * Flags can be combined: NotConfigured | InvalidConfiguration gives 3. Ok is 0, meaning no flags
 * are set.
 */
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    [Flags]
    public enum LoadStatus
    {
        Ok = 0b0000,
        NotConfigured = 0b0001,
        InvalidConfiguration = 0b0010,
        UnexpectedError = 0b0100
    }
}
