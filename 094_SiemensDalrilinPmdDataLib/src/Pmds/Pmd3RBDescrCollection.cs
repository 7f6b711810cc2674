/*
 * Gives PmdDescrCollectionBase the 17 OverloadRelay3RB descriptors by forwarding one static list
 * from the parameterless constructor.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3RBDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Created once and shared by every instance. Eight entries describe the control supply:
        /// its voltage type, min and max at AC 50 Hz and at AC 60 Hz, and for DC a single value
        /// plus min and max, 1 + 2 + 2 + 3 = 8. The other nine, from the overload range through
        /// Size, match the 3RU list in member names and order.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                OverloadRelay3RB.OverloadCurrentMin,
                OverloadRelay3RB.OverloadCurrentMax,
                OverloadRelay3RB.TripClass,
                OverloadRelay3RB.AmbientTemperatureMax,
                OverloadRelay3RB.AmbientTemperatureMin,
                OverloadRelay3RB.InstallationAltitudeMax,
                OverloadRelay3RB.ConnectionTypeMainCircuit,
                OverloadRelay3RB.ConnectionTypeControlCircuit,
                OverloadRelay3RB.ControlSupplyVoltageType,
                OverloadRelay3RB.ControlSupplyVoltageMinAtAC50Hz,
                OverloadRelay3RB.ControlSupplyVoltageMaxAtAC50Hz,
                OverloadRelay3RB.ControlSupplyVoltageMinAtAC60Hz,
                OverloadRelay3RB.ControlSupplyVoltageMaxAtAC60Hz,
                OverloadRelay3RB.ControlSupplyVoltageAtDC,
                OverloadRelay3RB.ControlSupplyVoltageMinAtDC,
                OverloadRelay3RB.ControlSupplyVoltageMaxAtDC,
                OverloadRelay3RB.Size
            };

        public Pmd3RBDescrCollection() : base(m_PmdDescrs) { }
    }
}
