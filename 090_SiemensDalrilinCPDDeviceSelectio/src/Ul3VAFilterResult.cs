/*
 * Builds a UL 3VA breaker result from 3VA device data: rated current at the given temperature with
 * the flag false, a temperature-rated current whose flag comes from the caller, and a UL breaking
 * capacity looked up by main circuit voltage alone, without poles.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Ul3VAFilterResult : Base3VAFilterResult
    {
        public Ul3VAFilterResult(string mlfb, UlMainCircuitVoltage voltage, int temperature, bool useTemperatureDependendCurrent) : base(mlfb)
        {
            RatedCurrent = m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, false);
            RatedCurrentForTemperature = m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, useTemperatureDependendCurrent);
            BreakingCapacityIcu = m_DeviceData3VA.GetBreakingCapacityUl(mlfb, voltage);
        }
    }
}
