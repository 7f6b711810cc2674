using System;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Flags are combined. Ok is zero, so only an exact comparison with Ok shows that no failure
    /// bit is set.
    /// </summary>
    [Flags]
    public enum CalculationStatus
    {
        Ok = 0x00,
        NotSupported = 0x01,
        MissingCurveData = 0x02,
        CalculationFailed = 0x04,
        /// <summary>
        /// No calculation was run (not needed for the feeder, or not yet done).
        /// </summary>
        NotCalculated = 0x08
    }
}
