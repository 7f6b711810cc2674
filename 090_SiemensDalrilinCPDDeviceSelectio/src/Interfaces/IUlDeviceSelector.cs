/*
 * Counterpart of the IEC selector without a search space or culture. It returns UL results, a
 * filter log and UlParametersToGetValidFeeder.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.DeviceSelection.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Interfaces
{
    public interface IUlDeviceSelector
    {
        IList<UlDeviceSelectorResult> SelectBestFeeder(UlDeviceSelectorInputArgs inputArgs, out DeviceFilterLog filterLog, out UlParametersToGetValidFeeder alternatives);
    }
}
