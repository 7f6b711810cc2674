/*
 * Supplies PmdDescrCollectionBase with the 15 Contactor3RF descriptors, passed as one static list
 * by the parameterless constructor.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3RFDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Built once and shared by every instance. Ten entries concern the control supply: its
        /// voltage type, then a nominal value with min and max for each of AC 50 Hz, AC 60 Hz and
        /// DC, 1 + 3 × 3 = 10. The rest are the two connection types, the ambient temperature
        /// limits and the maximum installation altitude.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Contactor3RF.ConnectionTypeMainCircuit,
                Contactor3RF.ConnectionTypeControlCircuit,
                Contactor3RF.ControlSupplyVoltageType,
                Contactor3RF.ControlSupplyVoltageAtAC50Hz,
                Contactor3RF.ControlSupplyVoltageMinAtAC50Hz,
                Contactor3RF.ControlSupplyVoltageMaxAtAC50Hz,
                Contactor3RF.ControlSupplyVoltageAtAC60Hz,
                Contactor3RF.ControlSupplyVoltageMinAtAC60Hz,
                Contactor3RF.ControlSupplyVoltageMaxAtAC60Hz,
                Contactor3RF.ControlSupplyVoltageAtDC,
                Contactor3RF.ControlSupplyVoltageMinAtDC,
                Contactor3RF.ControlSupplyVoltageMaxAtDC,
                Contactor3RF.AmbientTemperatureMax,
                Contactor3RF.AmbientTemperatureMin,
                Contactor3RF.InstallationAltitudeMax
            };

        public Pmd3RFDescrCollection() : base(m_PmdDescrs) { }
    }
}
