/*
 * Fills an IEC 3LD switch result from CPD data for the MLFB: AC voltage, AC-23 rated current at
 * 400 V, conditional short-circuit current, gG fuse specification and upstream fuse rating. It
 * then reads the let-through current and energy with fuse for the voltage band the device voltage
 * falls into. GetCsv and GetCsvHeader append those two let-through values after the base columns.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System;
using System.Globalization;
using System.Text;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Iec3LDFilterResult : Base3LDFilterResult
    {
        public Iec3LDFilterResult(string mlfb) : base(mlfb)
        {
            Switch3LD.VoltageAC.GetValueFromCpd(mlfb, out double val);
            // The double voltage is rounded to the nearest integer, e.g. 399.6 becomes 400;
            // Math.Round sends a midpoint to the even neighbour, so 412.5 becomes 412.
            this.m_Voltage = (int)Math.Round(val);

            // The cap also decides the let-through band below, since that check reads the capped
            // value.
            if (this.m_Voltage > DeviceData3LD.MaximumVoltageIec)
            {
                this.m_Voltage = DeviceData3LD.MaximumVoltageIec;
            }

            Switch3LD.RatedCurrentAC23At400V.GetValueFromCpd(mlfb, out int current);
            this.m_RatedCurrent = current;
            // Both currents are set from the same 400 V value, so no temperature dependence is
            // applied here.
            this.m_RatedCurrentForTemperature = current;

            // The short-circuit current with fuse is read at 690 V whatever the device voltage;
            // the current variable is reused for it.
            Switch3LD.ShortCircuitCurrentWithFuseAt690V.GetValueFromCpd(mlfb, out current);
            this.m_ConditionalShortCircuitCurrentWithFuse = current;

            Switch3LD.SpecificationGGfuseAt690V.GetValueFromCpd(mlfb, out this.m_FuseSpec);

            Switch3LD.RatedCurrentOfUpstreamFuse.GetValueFromCpd(mlfb, out this.m_RatedCurrentOfFuse);

            // Up to 240 V uses the 240 V data, 241 to 440 V the 440 V data, anything higher the
            // 690 V data; e.g. 400 V reads the 440 V values and 500 V the 690 V values.
            if (this.m_Voltage <= 240)
            {
                Switch3LD.LetThroughCurrentWithFuseAt240V.GetValueFromCpd(mlfb, out m_LetThroughCurrentWithFuse);
                Switch3LD.LetThroughEnergyWithFuseAt240V.GetValueFromCpd(mlfb, out m_LetThroughEnergyWithFuse);
            }
            else if (this.m_Voltage > 240 && this.m_Voltage <= 440)
            {
                Switch3LD.LetThroughCurrentWithFuseAt440V.GetValueFromCpd(mlfb, out this.m_LetThroughCurrentWithFuse);
                Switch3LD.LetThroughEnergyWithFuseAt440V.GetValueFromCpd(mlfb, out this.m_LetThroughEnergyWithFuse);
            }
            else
            {
                Switch3LD.LetThroughCurrentWithFuseAt690V.GetValueFromCpd(mlfb, out this.m_LetThroughCurrentWithFuse);
                Switch3LD.LetThroughEnergyWithFuseAt690V.GetValueFromCpd(mlfb, out this.m_LetThroughEnergyWithFuse);
            }
        }

        public override StringBuilder GetCsv()
        {
            StringBuilder builder = base.GetCsv();
            // The invariant number format keeps a point as decimal separator; the order, energy
            // then current, must match the header.
            DeviceFilterUtilities.AddSeperatedItem(this.LetThroughEnergyWithFuse.ToString(CultureInfo.InvariantCulture.NumberFormat), ref builder);
            DeviceFilterUtilities.AddSeperatedItem(this.LetThroughCurrentWithFuse.ToString(CultureInfo.InvariantCulture.NumberFormat), ref builder);
            return builder;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder builder = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Let through energy with fuse (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Let through current with fuse (device property)", ref builder);
            return builder;
        }
    }
}
