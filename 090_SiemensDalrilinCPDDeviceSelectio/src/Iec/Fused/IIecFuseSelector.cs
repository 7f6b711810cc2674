/*
 * Looks up IEC fuse table elements, either all of them or one by Mlfb. It selects a fuse from its
 * rated current, voltage, ambient air temperature and operating class, returning either its Mlfb
 * or its details.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused
{
    public interface IIecFuseSelector
    {
        IEnumerable<IecFusesTableElement> GetAllFuses();
        IecFusesTableElement GetFuse(string mlfb);
        IFuseDetails GetFuseDetails(string mlfb);
        string SelectFuseMlfb(int fuseRatedCurrent, int voltage, int ambientAirTemperature, FuseOperatingClass fuseOperatingClass);
        FuseDetails SelectFuse(int fuseRatedCurrent, int voltage, int ambientAirTemperature, FuseOperatingClass fuseOperatingClass);
    }
}
