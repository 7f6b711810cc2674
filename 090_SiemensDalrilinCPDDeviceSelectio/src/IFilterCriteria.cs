/*
 * Describes one filter criterion: the PmdDescr to read, with alternatives, a delegate that fetches
 * a device's value, a compare condition with compare values, or a custom delegate with its own
 * values.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public interface IFilterCriteria
    {
        PmdDescr PmdDescr { get; set; }
        IList<PmdDescr> AlternativePmdDescrs { get; }

        GetDeviceValueDelegate GetDeviceValue { get; set; }

        PmdCompareCondition CompareCondition { get; set; }
        IList<PmdValue> CompareValues { get; }

        DoCustomFilterDelegate DoCustomFilter { get; set; }
        IList<object> CustomValues { get; }
    }
}
