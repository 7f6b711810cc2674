/*
 * Hands PmdDescrCollectionBase the 34 Contactor3RT descriptors through a static list forwarded by
 * the parameterless constructor. The using static import of Common.Pmds lets Contactor3RT be named
 * without qualification.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    /// <summary>
    /// Internal to the assembly, declaring nothing but the list and the constructor.
    /// </summary>
    internal class Pmd3RTDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Built once and shared by every instance. ConnectionTypeControlCircuitOld and
        /// ConnectionTypeControlCircuit are listed as separate entries. The control supply follows
        /// the same 1 + 3 × 3 = 10 pattern as Contactor3RF. Rated current has 7 entries: AC-1 at
        /// 400 and 690 V, AC-3 at 400, 500 and 690 V, and Ul at 480 and 600 V. Rated power has 8:
        /// it repeats the AC-1 and AC-3 voltages and adds 240 V to the Ul set.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Contactor3RT.ConnectionTypeMainCircuit,
                Contactor3RT.ConnectionTypeControlCircuitOld,
                Contactor3RT.ConnectionTypeControlCircuit,
                Contactor3RT.ControlSupplyVoltageType,
                Contactor3RT.ControlSupplyVoltageAtAC50Hz,
                Contactor3RT.ControlSupplyVoltageMinAtAC50Hz,
                Contactor3RT.ControlSupplyVoltageMaxAtAC50Hz,
                Contactor3RT.ControlSupplyVoltageAtAC60Hz,
                Contactor3RT.ControlSupplyVoltageMinAtAC60Hz,
                Contactor3RT.ControlSupplyVoltageMaxAtAC60Hz,
                Contactor3RT.ControlSupplyVoltageAtDC,
                Contactor3RT.ControlSupplyVoltageMinAtDC,
                Contactor3RT.ControlSupplyVoltageMaxAtDC,
                Contactor3RT.NumberOfNCContacts,
                Contactor3RT.NumberOfNOContacts,
                Contactor3RT.RatedCurrentAC1At400V,
                Contactor3RT.RatedCurrentAC1At690V,
                Contactor3RT.RatedCurrentAC3At400V,
                Contactor3RT.RatedCurrentAC3At500V,
                Contactor3RT.RatedCurrentAC3At690V,
                Contactor3RT.RatedCurrentUlAt480V,
                Contactor3RT.RatedCurrentUlAt600V,
                Contactor3RT.RatedPowerAC1At400V,
                Contactor3RT.RatedPowerAC1At690V,
                Contactor3RT.RatedPowerAC3At400V,
                Contactor3RT.RatedPowerAC3At500V,
                Contactor3RT.RatedPowerAC3At690V,
                Contactor3RT.RatedPowerUlAt240V,
                Contactor3RT.RatedPowerUlAt480V,
                Contactor3RT.RatedPowerUlAt600V,
                Contactor3RT.Size,
                Contactor3RT.AmbientTemperatureMax,
                Contactor3RT.AmbientTemperatureMin,
                Contactor3RT.InstallationAltitudeMax
            };

        public Pmd3RTDescrCollection() : base(m_PmdDescrs) { }
    }
}
