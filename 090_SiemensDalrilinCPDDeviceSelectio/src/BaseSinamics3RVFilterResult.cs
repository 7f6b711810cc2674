/*
 * 3RV result for Sinamics protection; a caller voltage of 0 is replaced by the voltage that the
 * 3RV device data gives for the MLFB.
 */
using Siemens.Dalrilin.CPD.Common;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseSinamics3RVFilterResult : Base3RVFilterResult, ISinamicsProtectionFilterResult
    {
        public BaseSinamics3RVFilterResult(string mlfb, int voltage, Poles poles, int temperature)
            : base(mlfb, voltage, poles, temperature)
        {
            if (Voltage == 0)
            {
                Voltage = m_DeviceData3RV.GetVoltage(mlfb);
            }

        }


    }
}
