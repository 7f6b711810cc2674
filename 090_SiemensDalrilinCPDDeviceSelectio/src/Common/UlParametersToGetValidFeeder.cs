/*
 * Holds the UL filter values used to look for a valid feeder. It matches the IEC holder, except
 * that a construction type list replaces the protection type and overload class lists. Each list
 * is created empty in the constructor, and its setter is private.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Common
{
    public class UlParametersToGetValidFeeder
    {
        public IList<DalrilinDeviceSize> ContactorSize { get; private set; }
        public IList<CpdOverloadProtection> OverloadProtection { get; private set; }
        public IList<UlConstructionType> UlConstructionType { get; private set; }
        public IList<CpdCoordinationType> CoordinationType { get; private set; }
        public IList<int> ShortCircuitCurrentRating { get; private set; }

        public UlParametersToGetValidFeeder()
        {
            ContactorSize = new List<DalrilinDeviceSize>();
            OverloadProtection = new List<CpdOverloadProtection>();
            UlConstructionType = new List<UlConstructionType>();
            CoordinationType = new List<CpdCoordinationType>();
            ShortCircuitCurrentRating = new List<int>();
        }
    }
}
