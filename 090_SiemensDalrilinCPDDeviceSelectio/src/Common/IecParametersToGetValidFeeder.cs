/*
 * Holds the IEC filter values used to look for a valid feeder, one list per criterion. The
 * constructor creates every list empty, so callers can add entries at once without null checks.
 * The setters are private, so outside code can change a list's contents but cannot swap in another
 * list.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Common
{
    public class IecParametersToGetValidFeeder
    {
        public IList<DalrilinDeviceSize> ContactorSize { get; private set; }
        public IList<CpdOverloadProtection> OverloadProtection { get; private set; }
        public IList<ProtectionType> ProtectionType { get; private set; }
        public IList<CpdOverloadClass> OverloadClass { get; private set; }
        public IList<CpdCoordinationType> CoordinationType { get; private set; }
        public IList<int> ShortCircuitCurrentRating { get; private set; }

        /// <summary>
        /// Every list must exist before use; an empty list holds no filter values for that
        /// criterion.
        /// </summary>
        public IecParametersToGetValidFeeder()
        {
            ContactorSize = new List<DalrilinDeviceSize>();
            OverloadProtection = new List<CpdOverloadProtection>();
            ProtectionType = new List<ProtectionType>();
            OverloadClass = new List<CpdOverloadClass>();
            CoordinationType = new List<CpdCoordinationType>();
            ShortCircuitCurrentRating = new List<int>();
        }
    }
}
