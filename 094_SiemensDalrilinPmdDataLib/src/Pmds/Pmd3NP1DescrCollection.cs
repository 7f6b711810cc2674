/*
 * Feeds PmdDescrCollectionBase the 23 FuseSwitch3NP1 descriptors, collected in a static list that
 * the parameterless constructor forwards unchanged.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3NP1DescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Built once and shared by all instances. Fifteen of the 23 entries are short-circuit
        /// limits. MaxIq has a plain entry plus 240, 400-or-500 and 690 V (4). MaxIc has closed
        /// switch, high-speed activation, 240, 400, 500 and 690 V (6). MaxI2t has closed switch
        /// plus the same four voltages (5).
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                FuseSwitch3NP1.NumberOfPoles,
                FuseSwitch3NP1.SupportedFuseSizes,
                FuseSwitch3NP1.OperationalCurrent,
                FuseSwitch3NP1.MaxIq,
                FuseSwitch3NP1.MaxIqAt240V,
                FuseSwitch3NP1.MaxIqAt400Or500V,
                FuseSwitch3NP1.MaxIqAt690V,
                FuseSwitch3NP1.MaxIcClosedSwitch,
                FuseSwitch3NP1.MaxIcHighSpeedActivation,
                FuseSwitch3NP1.MaxIcAt240V,
                FuseSwitch3NP1.MaxIcAt400V,
                FuseSwitch3NP1.MaxIcAt500V,
                FuseSwitch3NP1.MaxIcAt690V,
                FuseSwitch3NP1.MaxI2tClosedSwitch,
                FuseSwitch3NP1.MaxI2tAt240V,
                FuseSwitch3NP1.MaxI2tAt400V,
                FuseSwitch3NP1.MaxI2tAt500V,
                FuseSwitch3NP1.MaxI2tAt690V,
                FuseSwitch3NP1.ConnectionType,
                FuseSwitch3NP1.MountingType,
                FuseSwitch3NP1.FasteningMethod,
                FuseSwitch3NP1.AmbientTemperatureMax,
                FuseSwitch3NP1.AmbientTemperatureMin
            };

        public Pmd3NP1DescrCollection() : base(m_PmdDescrs) { }
    }
}
