/*
 * IEC 3VA result that also takes the Sinamics footnote and enclosure volume lookups of
 * ISinamicsProtectionFilterResult.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecSinamics3VAFilterResult : Iec3VAFilterResult, ISinamicsProtectionFilterResult
    {

        public IecSinamics3VAFilterResult(string mlfb, int voltage, Poles poles, int temperature) : base(mlfb, voltage, poles, temperature)
        {
        }
    }
}
