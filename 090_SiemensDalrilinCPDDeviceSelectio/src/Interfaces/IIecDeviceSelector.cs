/*
 * Selects the best IEC feeders within a given Mlfb search space and culture. It returns a result
 * list, and passes out a filter log and an IecParametersToGetValidFeeder object.
 */
using Siemens.Dalrilin.CPD.DeviceSelection.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Interfaces
{
    public interface IIecDeviceSelector
    {
        IList<IecDeviceSelectorResult> SelectBestFeeder(IecDeviceSelectorInputArgs inputArgs,IList<string> mlfbSearchSpace, out DeviceFilterLog filterLog, out IecParametersToGetValidFeeder alternatives, CultureInfo cultureInfo);
    }
}
