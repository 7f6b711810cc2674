/*
 * Fills a UL 3LD switch result from the UL CPD values for the MLFB: voltage, rated current,
 * short-circuit current, fuse type and upstream fuse rating. The voltage is taken as read, without
 * rounding or cap, and the rated current also serves as the temperature-rated current.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Ul3LDFilterResult : Base3LDFilterResult
    {
        public Ul3LDFilterResult(string mlfb) : base(mlfb)
        {
            Switch3LD.VoltageUl.GetValueFromCpd(mlfb, out int voltage);
            this.m_Voltage = voltage;

            Switch3LD.RatedCurrentUl.GetValueFromCpd(mlfb, out int ratedCurrent);
            this.m_RatedCurrent = ratedCurrent;
            this.m_RatedCurrentForTemperature = ratedCurrent;

            Switch3LD.ShortCircuitCurrentUl.GetValueFromCpd(mlfb, out int current);
            this.m_ConditionalShortCircuitCurrentWithFuse = current;

            Switch3LD.TypeOfFuseUl.GetValueFromCpd(mlfb, out this.m_FuseSpec);

            Switch3LD.RatedCurrentOfUpstreamFuseUl.GetValueFromCpd(mlfb, out this.m_RatedCurrentOfFuse);
        }
    }
}
