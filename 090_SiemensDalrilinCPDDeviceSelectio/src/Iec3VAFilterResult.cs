/*
 * Builds an IEC 3VA breaker result from 3VA device data: rated current for the temperature with
 * the flag false and then true, and IEC breaking capacity Icu for voltage and poles.
 */
using Siemens.Dalrilin.CPD.Common;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Iec3VAFilterResult : Base3VAFilterResult
    {
        public Iec3VAFilterResult(string mlfb, int voltage, Poles poles, int temperature) : base(mlfb)
        {
            RatedCurrent = m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, false);
            RatedCurrentForTemperature = m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, true);
            BreakingCapacityIcu = m_DeviceData3VA.GetBreakingCapacityIec(mlfb, voltage, poles);
        }
    }
}
