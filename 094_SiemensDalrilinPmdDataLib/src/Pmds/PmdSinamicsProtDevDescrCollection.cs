/*
 * Holds the fixed list of descriptors for Sinamics protective devices and passes it to
 * PmdDescrCollectionBase. The static import of SinamicsProtDev lets each entry be named without
 * qualification.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.SinamicsProtDev;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    class PmdSinamicsProtDevDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// The static list is set up before this constructor runs, so the base receives a filled
        /// list.
        /// </summary>
        public PmdSinamicsProtDevDescrCollection() : base(m_PmdDescrs) { }

        /// <summary>
        /// Each entry appears once, in no grouping order. There are breaking capacities (IEC Icu at
        /// 240 to 500 V, UL at 240 to 600 V), along with voltage limits, input currents, enclosure
        /// volumes and protection class.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
        new List<PmdDescr>
        {
            SinamicsProduct,SinamicsNorm,SinamicsVfdMlfb,SinamicsProtDevMlfb,
            ShortCircuitBreakingCapacityIcuAt500V,ShortCircuitBreakingCapacityIcuAt400V,ShortCircuitBreakingCapacityIcuAt240V,
            SinamicsRatedPower, SinamicsSize,ShortCircuitBreakingCapacityIcuAt415V,ShortCircuitBreakingCapacityUlAt480V,
            ShortCircuitBreakingCapacityIcuAt480V,ShortCircuitBreakingCapacityUlAt480Y277V,
            SinamicsCountProtDev,SinamicsCountPhase,ShortCircuitBreakingCapacityUlAt240V,
            ShortCircuitBreakingCapacityUlAt600V,ShortCircuitBreakingCapacityUlAt600Y347V,
            VoltageMin,VoltageMax, Note, InputCurrentOnePhase, InputCurrentThreePhase, MinEnclosureVolumeFt, MinEnclosureVolumeM,
            ProtDeviceSuitableForLineProtection, ProtDeviceRatedCurrent, VfdProtectionClassIP

        };
    }
}
